/*
 * Three byte-backed button states: Normal 0, Pressionado 1, Desabilitado 2.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados
{
    public enum EstadosDoBotao : byte
    {
        Normal = 0,
        Pressionado = 1,
        Desabilitado = 2,
    }
}
