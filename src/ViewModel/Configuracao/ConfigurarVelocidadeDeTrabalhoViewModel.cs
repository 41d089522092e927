/*
 * Edits the theoretical test speed stored in the fertilization device-application record for the
 * controller's device. On start, the record is fetched or initialised through
 * RepositorioDispositivoAplicativoFertilizacao using the device identity, and its speed is copied
 * into NumVelocidadeTeoricaDeTrabalho; on failure the record is set to null and an error dialog is
 * shown. Confirm writes the edited speed into the record, saves it, and pops only if the save
 * reports Nenhum. OnRunFinishing saves the record again whenever it is not null, so every exit,
 * back included, persists whatever the record holds at that moment. A null record skips both
 * saves.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;


namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfigurarVelocidadeDeTrabalhoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        #region Campos
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnImagemInformacao;
        /// <summary>
        /// Factory for the speed notice popup; its presenter is created lazily on first use and
        /// then reused across presses.
        /// </summary>
        private readonly Factory<PresenterBase<AvisoDeVelocidadeTrabalhoPopUpViewModel, Void, Void>> fabricaAvisoDeVelocidadeTrabalhoPopUp;
        private PresenterBase<AvisoDeVelocidadeTrabalhoPopUpViewModel, Void, Void> avisoDeVelocidadeTrabalhoPopUp;
        #endregion Campos

        #region Construtor
        public ConfigurarVelocidadeDeTrabalhoViewModel(
            Bus bus,
            ConfiguracaoFertil configuracaoFertil,
            NavigationController navigationController,
            MessageDialog messageDialog,
            Factory<PresenterBase<AvisoDeVelocidadeTrabalhoPopUpViewModel, Void, Void>> fabricaAvisoDeVelocidadeTrabalhoPopUp)
            : base(bus, messageDialog, navigationController)
        {
            // A blank record is created here so DispositivoAplicativo is non-null until
            // OnRunStarting replaces it with the fetched record, or with null on failure.
            this.DispositivoAplicativo = new DispositivoAplicativo<ParametrosAplicativoFertilizacao>();
            this.ConfiguracaoFertil = configuracaoFertil;
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
            this.comandoBtnImagemInformacao = new SynchronizedCommand(this.TaskBtnImagemInformacao);
            this.fabricaAvisoDeVelocidadeTrabalhoPopUp = fabricaAvisoDeVelocidadeTrabalhoPopUp;
        }
        #endregion Construtor

        #region Propriedades
        public PresenterBase<AvisoDeVelocidadeTrabalhoPopUpViewModel, Void, Void> AvisoDeVelocidadeTrabalhoPopUp
        {
            get
            {
                if (this.avisoDeVelocidadeTrabalhoPopUp == null)
                    this.avisoDeVelocidadeTrabalhoPopUp = this.fabricaAvisoDeVelocidadeTrabalhoPopUp.Create();

                return this.avisoDeVelocidadeTrabalhoPopUp;
            }
        }

        private DispositivoAplicativo<ParametrosAplicativoFertilizacao> dispositivoAplicativo;
        public DispositivoAplicativo<ParametrosAplicativoFertilizacao> DispositivoAplicativo
        {
            get => this.dispositivoAplicativo;

            set
            {
                if (this.DispositivoAplicativo == value)
                    return;

                this.dispositivoAplicativo = value;
                OnPropertyChanged();
            }
        }

        private ConfiguracaoFertil configuracaoFertil;
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => this.configuracaoFertil;

            set
            {
                if (object.Equals(this.configuracaoFertil, value))
                    return;

                this.configuracaoFertil = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Working copy of the speed edited in the view; it reaches the record only in
        /// TaskBtnConfirmar.
        /// </summary>
        private float numVelocidadeTeoricaDeTrabalho;
        public float NumVelocidadeTeoricaDeTrabalho
        {
            get => this.numVelocidadeTeoricaDeTrabalho;

            set
            {
                    if (this.numVelocidadeTeoricaDeTrabalho == value)
                        return;

                    this.numVelocidadeTeoricaDeTrabalho = value;
                    OnPropertyChanged();
            }
        }
        #endregion Propriedades

        #region Comandos
        public ICommand BtnConfirmar { get => this.comandoBtnConfirmar; }
        public ICommand BtnVoltar { get => this.comandoBtnVoltar; }
        public ICommand BtnImagemInformacao { get => this.comandoBtnImagemInformacao; }
        #endregion Comandos

        #region Metodos Herdados
        protected override async Task OnRunStarting(Void input)
        {
            await TaskObterDispositivoAplicativo();
        }

        protected override async Task OnRunFinishing()
        {
            // A null record means loading failed, so there is nothing to save.
            if (this.DispositivoAplicativo == null)
                return;

            // Saves the record on every finish. A failure is shown in a dialog whose text is the
            // warning's enum name, and the method then returns normally.
            AvisosDispositivoAplicativo aviso = await RepositorioDispositivoAplicativoFertilizacao.Alterar(Bus,
                this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo,
                this.DispositivoAplicativo);

            if (aviso != AvisosDispositivoAplicativo.Nenhum)
            {
                await MessageDialog.ShowAsync(
                    aviso.ToString(),
                    "Erro ao Alterar DispositivoAplicativo",
                    EventLevel.Error,
                    MessageDialogResult.Ok);
            }
        }
        #endregion Metodos Herdados

        #region Metodos
        private async Task TaskBtnConfirmar()
        {
            // Without a loaded record, the button does nothing and the screen stays open.
            if (this.DispositivoAplicativo == null)
                return;

            // Copies the edited value into the record before saving: for example, 8.5 typed in the
            // view is stored as VelocidadeTeoricaTeste 8.5.
            this.DispositivoAplicativo.Parametros.VelocidadeTeoricaTeste = this.NumVelocidadeTeoricaDeTrabalho;

            AvisosDispositivoAplicativo alterar = await RepositorioDispositivoAplicativoFertilizacao.Alterar(Bus,
                this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo,
                this.DispositivoAplicativo);

            // Any warning other than Nenhum shows the error and keeps the screen open, so the user
            // can try again or go back.
            if (alterar != AvisosDispositivoAplicativo.Nenhum)
            {
                await MessageDialog.ShowAsync(
                    alterar.ToString(),
                    "Erro ao Alterar DispositivoAplicativo",
                    EventLevel.Error,
                    MessageDialogResult.Ok);
                return;
            }

            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnImagemInformacao()
        {
            // Pushes the cached popup presenter, so every press shows the same instance.
            await this.NavigationController.PushAsync(this.AvisoDeVelocidadeTrabalhoPopUp);
        }

        private async Task TaskObterDispositivoAplicativo()
        {
            // The device identity is passed as both identifying arguments of ObterOuInicializar.
            Result<DispositivoAplicativo<ParametrosAplicativoFertilizacao>, AvisosDispositivoAplicativo> obter = await RepositorioDispositivoAplicativoFertilizacao.ObterOuInicializar(Bus,
                this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo,
                this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo);

            // TryGetValue yields either the record or the warning; on success, an unset speed is
            // shown as 0 through GetValueOrDefault.
            if (obter.TryGetValue(out DispositivoAplicativo<ParametrosAplicativoFertilizacao> dispositivoAplicativo, out AvisosDispositivoAplicativo aviso))
            {
                this.DispositivoAplicativo = dispositivoAplicativo;
                this.NumVelocidadeTeoricaDeTrabalho = dispositivoAplicativo.Parametros.VelocidadeTeoricaTeste.GetValueOrDefault();
            }
            else
            {
                // Clearing the record here is what makes the later confirm and finish steps skip
                // saving.
                this.DispositivoAplicativo = null;
                await MessageDialog.ShowAsync(
                    aviso.ToString(),
                    "Erro ao Obter DispositivoAplicativo",
                    EventLevel.Error,
                    MessageDialogResult.Ok);
            }
        }
        #endregion Metodos
    }
}
