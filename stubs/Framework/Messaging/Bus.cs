// Stand-in for the framework's bus: the same bus as the domain's, so that every screen gets the one instance.
namespace Solribex.Framework.Aplicacao.Messaging
{
    public class Bus : Solribex.Domain.Application.Messaging.Bus
    {
    }
}
