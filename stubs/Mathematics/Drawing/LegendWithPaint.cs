// Stand-in for Solribex.Mathematics: the base of map legends that draw with a given paint.
namespace Solribex.Mathematics.Model.Drawing
{
    public abstract class LegendWithPaint
    {
        protected LegendWithPaint(Paint paint)
        {
            Paint = paint;
        }

        public Paint Paint { get; }
    }
}
