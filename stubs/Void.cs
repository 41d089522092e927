// Stand-in for the framework's Void type: the result of a screen that gives nothing back.
namespace Solribex
{
    public struct Void
    {
        public static readonly Void Value = default;
    }
}
