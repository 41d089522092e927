/*
 * Checks that menu commands push their screens and that the guide's line lists keep straight and
 * curved AB lines apart. The menu, the guide and the pop-ups are taken straight from the container
 * without starting the application. Top is read right after Execute, so the tests rely on each
 * push reaching the stack before Execute returns.
 */
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.Menu;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Mathematics.Model.Geographic;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    public class MenusTests
    {
        [Fact]
        public void ComandosDoMenuAbremSuasTelasNaPilha()
        {
            var terminal = new Terminal();
            var menu = terminal.Resolver<MenuComMotorETestesViewModel>();
            // The product chosen in the pop-up menus is handed to the tank screen that the command
            // opens, as the check on tanque.Produto shows.
            menu.MenusInterativosDoPopUp.Produto = 2;

            menu.MenusInterativosDoPopUp.ComandoBtnConfigurarTanque.Execute(null);
            var tanque = Assert.IsType<ConfigurarTanqueProdutoViewModel>(terminal.Navegacao.Top);
            menu.ComandoBtnTesteRpmMaximo.Execute(null);

            Assert.Equal(2, tanque.Produto);
            Assert.IsType<TesteDeRpmMaximoSecaoViewModel>(terminal.Navegacao.Top);
            // The rpm test screen goes on top of the tank screen rather than replacing it, which
            // leaves two screens on the stack.
            Assert.Equal(2, terminal.Navegacao.Stack.Count);
        }

        [Fact]
        public void ListaDeLinhasMostraSoOTipoPedidoELinhaApagadaNaoVolta()
        {
            var terminal = new Terminal();
            var guia = terminal.Resolver<ModeloAplicacaoControladorVeiculoGuia>();
            guia.ComandoInicializar.Execute(null);
            // One straight line and one curved line are marked in turn. Names are numbered across
            // both kinds, so the curve becomes "Curva AB 2".
            Marcar(terminal, guia, guia.ComandoTipoDeLinhaRetaAb);
            Marcar(terminal, guia, guia.ComandoTipoDeLinhaCurvaAb);
            var retas = terminal.Resolver<PaginaListaDeLinhasRetaPopUpViewModel>();
            var curvas = terminal.Resolver<PaginaListaDeLinhasCurvaPopUpViewModel>();

            Assert.Equal(new[] { "Reta AB 1" }, retas.TipoDeLinhaReta);
            Assert.Equal(new[] { "Curva AB 2" }, curvas.TipoDeLinhaCurva);

            // Deleting the straight line and then restarting the guide checks that the deletion
            // was stored, not only removed from the list on screen.
            retas.ApagarLinhaRetaSelecionadaGerenciarAb("Reta AB 1");
            guia.ComandoFinalizar.Execute(null);
            guia.ComandoInicializar.Execute(null);

            Assert.Empty(retas.TipoDeLinhaReta);
            Assert.Equal(new[] { "Curva AB 2" }, guia.LinhasAbGuardadas);
        }

        /// <summary>
        /// Marks an AB line of the chosen kind. Point A is taken at the machine's position and
        /// point B after moving the machine 100 along Y, so the two points differ.
        /// </summary>
        private static void Marcar(Terminal terminal, ModeloAplicacaoControladorVeiculoGuia guia, System.Windows.Input.ICommand tipo)
        {
            tipo.Execute(null);
            guia.ComandoMarcarPontoA.Execute(null);
            terminal.Maquina.Posicao = new Position2D(terminal.Maquina.Posicao.X, terminal.Maquina.Posicao.Y + 100d, 22, true);
            guia.ComandoMarcarPontoB.Execute(null);
        }
    }
}
