// Stand-in for the machine's embedded electronics identities: microcontrollers and the components on them.
namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.Microcontroladores.Dados
{
    public readonly record struct IdentidadeMicrocontrolador(uint Valor);
}

namespace Solribex.Maquina.Mensagens.ModuloEmbarcado.Componentes.Dados
{
    using Solribex.Maquina.Mensagens.ModuloEmbarcado.Microcontroladores.Dados;

    public readonly record struct IdentidadeComponente(IdentidadeMicrocontrolador IdentidadeMicrocontrolador, int Valor);
}
