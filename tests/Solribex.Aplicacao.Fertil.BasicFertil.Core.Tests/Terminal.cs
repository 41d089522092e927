using System;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Maquina;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Terminal;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    /// <summary>The terminal as the tests use it: the machine, the bus and the application's container.</summary>
    public sealed class Terminal
    {
        public Terminal(params Type[] telas)
        {
            Bus = new Bus();
            Maquina = new MaquinaSimulada(Bus);
            Sessao = new SessaoDoDispositivo(new IdentidadeDispositivo(7), new IdentidadeTrabalho(1));
            var aplicacao = new ImmutableContainerBuilder(telas.Select(ContainerRegistration.Singleton));
            Container = new ImmutableContainerBuilder(new ContainerBuilder[] { new TerminalContainerBuilder(Bus, Maquina, Sessao), aplicacao }).Build();
        }

        public Bus Bus { get; }

        public MaquinaSimulada Maquina { get; }

        public SessaoDoDispositivo Sessao { get; }

        public Container Container { get; }

        public NavigationController Navegacao => Container.Resolve<NavigationController>();

        public MessageDialog Mensagens => Container.Resolve<MessageDialog>();

        public ModeloAplicacaoControladorFertil Fertil => Container.Resolve<ModeloAplicacaoControladorFertil>();

        public T Resolver<T>() => Container.Resolve<T>();

        /// <summary>Opens the screen as a user would, and returns the screen and its run.</summary>
        public (T Tela, Task<Void> Execucao) Abrir<T>()
            where T : PresentationModelBase<Void, Void>
        {
            var tela = Container.Resolve<T>();
            return (tela, Navegacao.PushAsync(new PresenterBase<T, Void, Void>(tela)));
        }

        /// <summary>Answers the system warning on top of the screen.</summary>
        public void ResponderAviso(OpcoesAvisoSistema opcao)
        {
            var aviso = Assert.IsType<ModeloApresentacaoAvisoSistema>(Navegacao.Top);
            (opcao == OpcoesAvisoSistema.Confirmar ? aviso.Confirmar : aviso.Cancelar).Execute(null);
        }
    }
}
