// Stand-in for the Login application's life cycles: the work-management control panel (a screen that finishes
// with the option the user picked) and the user's login session.
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Login.Apresentacao.GerenciamentoTrabalho.PainelDeControle
{
    public enum OpcoesCicloDeVidaGerenciamentoTrabalho
    {
        Navegar,
        Operar,
        Cancelar,
        TrocarUsuario,
        AlterarSeparador,
        AlterarTarefa,
        CancelarTrabalho,
        AlterarSessao,
    }

    public class ResultadoCicloDeVidaGerenciamentoTrabalho
    {
        public ResultadoCicloDeVidaGerenciamentoTrabalho(OpcoesCicloDeVidaGerenciamentoTrabalho opcaoSelecionada)
        {
            OpcaoSelecionada = opcaoSelecionada;
        }

        public OpcoesCicloDeVidaGerenciamentoTrabalho OpcaoSelecionada { get; }
    }

    /// <summary>The work-management control panel: Selecionar takes the option's name.</summary>
    public class ModeloApresentacaoPainelDeControleGerenciamentoTrabalho : PresentationModelBase<Void, ResultadoCicloDeVidaGerenciamentoTrabalho>
    {
        public ModeloApresentacaoPainelDeControleGerenciamentoTrabalho(NavigationController navigationController)
        {
            Opcoes = Enum.GetNames(typeof(OpcoesCicloDeVidaGerenciamentoTrabalho));
            Selecionar = new SynchronizedCommand(p => navigationController.PopAsync(this, new ResultadoCicloDeVidaGerenciamentoTrabalho(Enum.Parse<OpcoesCicloDeVidaGerenciamentoTrabalho>(p.ToString(), true))));
        }

        public string[] Opcoes { get; }

        public ICommand Selecionar { get; }
    }

    public class CicloDeVidaGerenciamentoTrabalho : IDisposable
    {
        private readonly NavigationController navigationController;
        private readonly ModeloApresentacaoPainelDeControleGerenciamentoTrabalho painel;

        public CicloDeVidaGerenciamentoTrabalho(NavigationController navigationController)
        {
            this.navigationController = navigationController;
            painel = new ModeloApresentacaoPainelDeControleGerenciamentoTrabalho(navigationController);
        }

        /// <summary>Shows the control panel until the user picks an option.</summary>
        public Task<ResultadoCicloDeVidaGerenciamentoTrabalho> RunAsync(Void input)
            => navigationController.PushAsync(new PresenterBase<ModeloApresentacaoPainelDeControleGerenciamentoTrabalho, Void, ResultadoCicloDeVidaGerenciamentoTrabalho>(painel), input);

        /// <summary>Closes the panel if it is still open.</summary>
        public void Dispose()
        {
            if (ReferenceEquals(navigationController.Top, painel))
                navigationController.PopAsync();
        }
    }
}

namespace Solribex.Aplicacao.Login.Apresentacao.Login.PainelDeControle
{
    /// <summary>The user's login session; disposing it logs the user out.</summary>
    public class CicloDeVidaLogin : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
