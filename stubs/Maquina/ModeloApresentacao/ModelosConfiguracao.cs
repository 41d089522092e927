// Stand-in for the machine framework's configuration screens of the controllers: each opens on a controlling
// device and shows its controller; the fertiliser one edits the controller's parameters and stores them.
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloAplicacao
{
    public abstract class ModeloApresentacaoConfiguracaoControlador : PresentationModelBase<IdentidadeDispositivoControlando, Void>
    {
        protected ModeloApresentacaoConfiguracaoControlador(NavigationController navigationController, ModeloAplicacaoControlador controlador)
        {
            Controlador = controlador;
            Confirmar = new SynchronizedCommand(async () =>
            {
                await AoConfirmar();
                await navigationController.PopAsync(this);
            });
            Voltar = new SynchronizedCommand(() => navigationController.PopAsync(this));
        }

        /// <summary>The controlling device the screen was opened on.</summary>
        public IdentidadeDispositivoControlando Identidade { get; private set; }

        public ModeloAplicacaoControlador Controlador { get; }

        public bool ControladorIniciado => Controlador.Controlador != null;

        public ICommand Confirmar { get; }

        public ICommand Voltar { get; }

        protected virtual Task AoConfirmar() => Task.CompletedTask;

        protected override Task OnRunStarting(IdentidadeDispositivoControlando input)
        {
            Identidade = input;
            OnPropertyChanged(nameof(Identidade));
            OnPropertyChanged(nameof(ControladorIniciado));
            return Task.CompletedTask;
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Fertil
{
    public class ModeloApresentacaoConfiguracaoFertil<TFertil> : ModeloApresentacaoConfiguracaoControlador
        where TFertil : ModeloAplicacaoControladorFertil
    {
        private readonly TFertil fertil;

        public ModeloApresentacaoConfiguracaoFertil(NavigationController navigationController, TFertil fertil)
            : base(navigationController, fertil)
        {
            this.fertil = fertil;
        }

        /// <summary>The parameters being edited; Confirmar stores them on the device.</summary>
        public ParametroTipoAplicacaoFertil Parametros => fertil.ParametrosEditavel;

        protected override Task AoConfirmar()
        {
            fertil.ComandoAlteraParametro.Execute(null);
            return Task.CompletedTask;
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao
{
    public class ModeloApresentacaoConfiguracaoPulverizacao<TPulverizacao> : ModeloApresentacaoConfiguracaoControlador
        where TPulverizacao : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloApresentacaoConfiguracaoPulverizacao(NavigationController navigationController, TPulverizacao pulverizacao)
            : base(navigationController, pulverizacao)
        {
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo
{
    public class ModeloApresentacaoConfiguracaoVeiculo<TVeiculo> : ModeloApresentacaoConfiguracaoControlador
        where TVeiculo : ModeloAplicacaoControladorVeiculo
    {
        public ModeloApresentacaoConfiguracaoVeiculo(NavigationController navigationController, TVeiculo veiculo)
            : base(navigationController, veiculo)
        {
        }
    }

    public class ModeloApresentacaoConfiguracaoBarraDeLuz : ModeloApresentacaoConfiguracaoControlador
    {
        public ModeloApresentacaoConfiguracaoBarraDeLuz(NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia veiculo)
            : base(navigationController, veiculo)
        {
        }
    }

    public class ModeloApresentacaoConfiguracaoImplemento : ModeloApresentacaoConfiguracaoControlador
    {
        public ModeloApresentacaoConfiguracaoImplemento(NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia veiculo)
            : base(navigationController, veiculo)
        {
        }
    }

    public class ModeloApresentacaoConfiguracaoSecao : ModeloApresentacaoConfiguracaoControlador
    {
        public ModeloApresentacaoConfiguracaoSecao(NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia veiculo)
            : base(navigationController, veiculo)
        {
        }
    }

    public class ModeloApresentacaoDeslocamentoAntena : ModeloApresentacaoConfiguracaoControlador
    {
        public ModeloApresentacaoDeslocamentoAntena(NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia veiculo)
            : base(navigationController, veiculo)
        {
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo.Configuracao
{
    public class ModeloApresentacaoConfiguracaoGps : ModeloApresentacaoConfiguracaoControlador
    {
        public ModeloApresentacaoConfiguracaoGps(NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia veiculo)
            : base(navigationController, veiculo)
        {
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo.Configuracao.Secao
{
    public class ModeloApresentacaoConfiguracaoSecaoListaSecao : ModeloApresentacaoConfiguracaoControlador
    {
        public ModeloApresentacaoConfiguracaoSecaoListaSecao(NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia veiculo)
            : base(navigationController, veiculo)
        {
        }
    }
}
