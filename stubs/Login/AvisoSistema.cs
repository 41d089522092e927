// Stand-in for the Login application's system warning: a screen that shows a title and a message and
// finishes with the option the user chose.
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Login.Apresentacao.AvisoSistema
{
    public enum TipoAvisoSistema
    {
        Informacao,
        Aviso,
        Perigo,
        Confirmacao,
    }

    public enum OpcoesAvisoSistema
    {
        Cancelar,
        Confirmar,
    }

    public class EntradaAvisoSistema
    {
        public EntradaAvisoSistema(TipoAvisoSistema tipo, string titulo, string mensagem)
            : this(tipo, titulo, mensagem, string.Empty, string.Empty, string.Empty)
        {
        }

        public EntradaAvisoSistema(TipoAvisoSistema tipo, string titulo, string mensagem, string textoConfirmar, string textoCancelar, string detalhe)
        {
            Tipo = tipo;
            Titulo = titulo;
            Mensagem = mensagem;
            TextoConfirmar = textoConfirmar;
            TextoCancelar = textoCancelar;
            Detalhe = detalhe;
        }

        public TipoAvisoSistema Tipo { get; }

        public string Titulo { get; }

        public string Mensagem { get; }

        public string TextoConfirmar { get; }

        public string TextoCancelar { get; }

        public string Detalhe { get; }
    }

    public class ResultadoAvisoSistema
    {
        public ResultadoAvisoSistema(OpcoesAvisoSistema opcaoSelecionada)
        {
            OpcaoSelecionada = opcaoSelecionada;
        }

        public OpcoesAvisoSistema OpcaoSelecionada { get; }
    }

    public class ModeloApresentacaoAvisoSistema : PresentationModelBase<EntradaAvisoSistema, ResultadoAvisoSistema>
    {
        private readonly NavigationController navigationController;

        public ModeloApresentacaoAvisoSistema(NavigationController navigationController)
        {
            this.navigationController = navigationController;
            Confirmar = new SynchronizedCommand(() => Fechar(OpcoesAvisoSistema.Confirmar));
            Cancelar = new SynchronizedCommand(() => Fechar(OpcoesAvisoSistema.Cancelar));
        }

        public EntradaAvisoSistema Entrada { get; private set; }

        public ICommand Confirmar { get; }

        public ICommand Cancelar { get; }

        protected override Task OnRunStarting(EntradaAvisoSistema input)
        {
            Entrada = input;
            OnPropertyChanged(nameof(Entrada));
            return Task.CompletedTask;
        }

        private Task Fechar(OpcoesAvisoSistema opcao)
            => navigationController.PopAsync(this, new ResultadoAvisoSistema(opcao));
    }

    public class AvisoSistemaPresenter : PresenterBase<ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>
    {
        public AvisoSistemaPresenter(ModeloApresentacaoAvisoSistema modeloApresentacao)
            : base(modeloApresentacao)
        {
        }
    }
}
