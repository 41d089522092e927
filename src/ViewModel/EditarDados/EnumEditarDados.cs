/*
 * Marks whether an entry holds text or a number, stored as one byte.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.EditarDados
{
    public enum EnumNumOuTexto : byte
    {
        Texto = 0,
        Numero = 1
    }
}
