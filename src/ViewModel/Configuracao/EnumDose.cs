/*
 * Picks one of three doses, numbered from zero, stored as byte.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public enum EnumDose : byte
    {
        Dose1 = 0,
        Dose2 = 1,
        Dose3 = 2,
    }
}
