/*
 * Edits the alarm level of the first product tank, held by the shared ConfiguracaoFertil model. On
 * start the current level is copied into NumProdutoNivelDeAlarme, with an unset value becoming 0,
 * and the view edits that copy. Confirm writes the copy back into the model's editable parameters
 * and executes ComandoAlteraParametro before popping. Back pops without touching the model, so any
 * edit is discarded.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfigurarTanqueProdutoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        #region Campos
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        #endregion Campos

        #region Construtor
        public ConfigurarTanqueProdutoViewModel(
           Bus bus,
           ConfiguracaoFertil configuracaoFertil,
           NavigationController navigationController,
           MessageDialog messageDialog)
           : base(bus, messageDialog, navigationController)
        {
           this.ConfiguracaoFertil = configuracaoFertil;
           this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
           this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
        }
        #endregion Construtor

        #region Propriedades

        private int produto;
        public int Produto
        {
            get => this.produto;

            set
            {
                if (this.produto == value)
                    return;

                this.produto = value;
                OnPropertyChanged();
            }
        }      

        private ConfiguracaoFertil configuracaoFertil;
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => this.configuracaoFertil;

            set
            {
                // object.Equals handles null on either side, so assigning null twice in a row
                // raises only one notification.
                if (object.Equals(this.configuracaoFertil, value))
                    return;

                this.configuracaoFertil = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Working copy of the alarm level shown in the view; the model receives it only on
        /// confirm.
        /// </summary>
        private float numProdutoNivelDeAlarme;
        public float NumProdutoNivelDeAlarme
        {
            get => this.numProdutoNivelDeAlarme;

            set
            {
                    if (this.numProdutoNivelDeAlarme == value)
                        return;

                    this.numProdutoNivelDeAlarme = value;
                    OnPropertyChanged();
            }
        }
        #endregion Propriedades

        #region Comandos
        public ICommand BtnConfirmar { get => this.comandoBtnConfirmar; }
        public ICommand BtnVoltar { get => this.comandoBtnVoltar; }
        #endregion Comandos

        #region Metodos Herdados
        protected override Task OnRunStarting(Void input)
        {
            // GetValueOrDefault turns an unset level into 0: a null parameter shows as 0 and is
            // saved as 0 if the user confirms without editing.
            this.NumProdutoNivelDeAlarme = this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ParametrosEditavel.NivelAlarmeTanqueProdutoUm.GetValueOrDefault();
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }
        #endregion Metodos Herdados

        #region Metodos
        private async Task TaskBtnConfirmar()
        {
            // The value must be placed in ParametrosEditavel before ComandoAlteraParametro runs,
            // because the command is executed with a null argument.
            this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ParametrosEditavel.NivelAlarmeTanqueProdutoUm = this.NumProdutoNivelDeAlarme;
            this.ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ComandoAlteraParametro.Execute(null);

            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnVoltar()
        {
            // Leaves the model untouched, and the edited copy is dropped along with this screen.
            await this.NavigationController.PopAsync(this);
        }
        #endregion Metodos
    }
}
