/*
 * Controller-type list with one member, Dose, stored as byte zero.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums
{
    public enum ListaTipoControlador : byte
    {
        Dose = 0,
    }
}
