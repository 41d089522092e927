/*
 * Byte-backed enum naming four root screens, numbered 0 to 3.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums
{
    public enum EnumTelaRoot : byte
    {
        Configuracao = 0,
        Operacao = 1,
        Navegacao = 2,
        Relatorio = 3,
    }
}
