namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados
{
    public enum EnumTelaRoot : byte
    {
        Configuracao = 0,
        Operacao = 1,
        Navegacao = 2,
    }
}
