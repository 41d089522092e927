/*
 * Builds a terminal for the tests: a bus, a simulated machine with the chosen controllers, one
 * registered job and a device session, all handed to the application's container. Tests start the
 * application with Iniciar, push single screens with Abrir, answer system warnings with
 * ResponderAviso and poll background work with Esperar. Navegacao, Mensagens and Fertil are
 * resolved from the container on each access, so they see whatever instances the container gives
 * out.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.InversaoDependencia;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Maquina;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Terminal;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    /// <summary>The terminal as the tests use it: the machine, the bus and the application's container.</summary>
    public sealed class Terminal
    {
        /// <summary>
        /// controladores must hold three parts separated by "/", passed in order to
        /// ConfiguracaoControladores; fewer parts throw IndexOutOfRangeException. The types in
        /// telasSemRota are added to the container as singletons.
        /// </summary>
        public Terminal(string controladores = "MotorHidraulico/Nenhum/Nenhum", params Type[] telasSemRota)
        {
            var partes = controladores.Split('/');
            Bus = new Bus();
            Maquina = new MaquinaSimulada(Bus, new ConfiguracaoControladores(partes[0], partes[1], partes[2]));
            var posicao = Maquina.Posicao;
            // Registers job 1 as a triangle with corners at the machine's position, 500 along X,
            // and 500 along both X and Y. The session below points at the same job number 1.
            Maquina.CadastrarTrabalho(new Trabalho(new IdentidadeTrabalho(1), "Talhão 1", new GeoPolygon2D(new[] { posicao, new Position2D(posicao.X + 500d, posicao.Y, posicao.Zone, true), new Position2D(posicao.X + 500d, posicao.Y + 500d, posicao.Zone, true) })));
            Sessao = new SessaoDoDispositivo(new IdentidadeDispositivo(7), new IdentidadeTrabalho(1));
            var semRota = new ImmutableContainerBuilder(telasSemRota.Select(ContainerRegistration.Singleton));
            // The three builders are combined into one immutable container, with the test-only
            // singletons last.
            Container = new ImmutableContainerBuilder(new ContainerBuilder[] { new FertilCoreContainerBuilder(), new TerminalContainerBuilder(Bus, Maquina, Sessao), semRota }).Build();
        }

        public Bus Bus { get; }

        public MaquinaSimulada Maquina { get; }

        public SessaoDoDispositivo Sessao { get; }

        public Container Container { get; }

        public NavigationController Navegacao => Container.Resolve<NavigationController>();

        public MessageDialog Mensagens => Container.Resolve<MessageDialog>();

        public ModeloAplicacaoControladorFertil Fertil => Container.Resolve<ModeloAplicacaoControladorFertil>();

        public T Resolver<T>() => Container.Resolve<T>();

        /// <summary>Starts the application as the terminal does, and returns the module screen it opened.</summary>
        public object Iniciar()
        {
            var principal = Container.Resolve<ModeloApresentacaoPrincipal>();
            // The push is not awaited, because its task ends only when the main screen leaves the
            // stack. Top is read right after the push.
            Navegacao.PushAsync(new PresenterBase<ModeloApresentacaoPrincipal, SessaoDoDispositivo, Void>(principal), Sessao);
            return Navegacao.Top;
        }

        /// <summary>Opens the screen as a user would, and returns the screen and its run.</summary>
        public (T Tela, Task<Void> Execucao) Abrir<T>()
            where T : PresentationModelBase<Void, Void>
        {
            var tela = Container.Resolve<T>();
            // The returned task ends with the screen's Void result when the screen leaves the
            // stack, and tests await it after a confirm or back.
            return (tela, Navegacao.PushAsync(new PresenterBase<T, Void, Void>(tela)));
        }

        /// <summary>Answers the system warning on top of the screen.</summary>
        public void ResponderAviso(OpcoesAvisoSistema opcao)
        {
            // Fails the test unless a system warning is on top, so it must be called after the
            // code that raises the warning has run.
            var aviso = Assert.IsType<ModeloApresentacaoAvisoSistema>(Navegacao.Top);
            (opcao == OpcoesAvisoSistema.Confirmar ? aviso.Confirmar : aviso.Cancelar).Execute(null);
        }

        /// <summary>Waits for what the application does in the background.</summary>
        public static async Task Esperar(Func<bool> condicao)
        {
            // Checks the condition every 20 ms for up to 10 seconds. The final assertion then
            // fails the test if the condition never held, rather than letting it hang.
            for (var inicio = DateTime.UtcNow; !condicao() && DateTime.UtcNow - inicio < TimeSpan.FromSeconds(10);)
                await Task.Delay(20);
            Assert.True(condicao());
        }
    }
}
