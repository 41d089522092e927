/*
 * Lets the operator choose between a fixed and a variable application rate and, for a fixed rate,
 * which of three preset doses to apply. When the screen starts, the two menu flags are copied from
 * ComandoAtual.TaxaVariada of the hydraulic-motor controller model. ComandoDose turns the chosen
 * EnumDose into three selection flags, of which one is true. Confirming writes the rate mode and
 * dose back into ComandoAtual, runs the alter-command and alter-parameter commands of the fertil
 * controller model held by ConfiguracaoFertil, and pops the screen. Going back pops without
 * writing anything.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class DoseViewModel : ModeloApresentacaoBase<Void, Void>
    {
        #region [ CAMPOS ] 

        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        /// <summary>
        /// Starts true, so the fixed-rate view is shown until OnRunStarting reads the controller's
        /// actual mode.
        /// </summary>
        private bool menuVistaDoseFixa = true;
        private bool menuVistaDoseVariada;
        private bool doseUmSelecionado;
        private bool doseDoisSelecionado;
        private bool doseTresSelecionado;
        /// <summary>
        /// Dose picked through the view and read by both TaskDose and BuscarDose; neither acts on a
        /// value other than Dose1, Dose2 or Dose3.
        /// </summary>
        private EnumDose enumDose;
        private ConfiguracaoFertil configuracaoFertil;

        #endregion

        #region [ CONSTRUTOR ]

        public DoseViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            ModeloAplicacaoControladorFertilMotorHidraulico modeloAplicacaoControladorFertilMotorHidraulico,
            ConfiguracaoFertil configuracaoFertil)
            : base(bus, messageDialog, navigationController)
        {
            ModeloAplicacaoControladorFertilMotorHidraulico = modeloAplicacaoControladorFertilMotorHidraulico;

            ConfiguracaoFertil = configuracaoFertil;
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);

            this.ComandoDose = new SynchronizedCommand(this.TaskDose);

            // The field already starts true, so this raises no change notification; the next line
            // leaves the two menu flags as opposites, which OnRunStarting also keeps.
            this.MenuVistaDoseFixa = true;
            this.MenuVistaDoseVariada = !this.MenuVistaDoseFixa;

        }

        #endregion

        #region [ PROPRIEDADES ]

        public bool MenuVistaDoseFixa
        {
            get => this.menuVistaDoseFixa;
            set
            {
                // Equality guard so bindings are notified only on a real change; the other
                // settable properties in this class use the same pattern.
                if (this.menuVistaDoseFixa == value)
                    return;
                this.menuVistaDoseFixa = value;
                this.OnPropertyChanged(nameof(this.MenuVistaDoseFixa));
            }
        }

        public bool MenuVistaDoseVariada
        {
            get => this.menuVistaDoseVariada;
            set
            {
                if (this.menuVistaDoseVariada == value)
                    return;
                this.menuVistaDoseVariada = value;
                this.OnPropertyChanged(nameof(this.MenuVistaDoseVariada));
            }
        }

        public bool DoseUmSelecionado
        {
            get => this.doseUmSelecionado;
            set
            {
                if (this.doseUmSelecionado == value)
                    return;
                this.doseUmSelecionado = value;
                this.OnPropertyChanged(nameof(this.DoseUmSelecionado));
            }
        }

        public bool DoseDoisSelecionado
        {
            get => this.doseDoisSelecionado;
            set
            {
                if (this.doseDoisSelecionado == value)
                    return;
                this.doseDoisSelecionado = value;
                this.OnPropertyChanged(nameof(this.DoseDoisSelecionado));
            }
        }

        public bool DoseTresSelecionado
        {
            get => this.doseTresSelecionado;
            set
            {
                if (this.doseTresSelecionado == value)
                    return;
                this.doseTresSelecionado = value;
                this.OnPropertyChanged(nameof(this.DoseTresSelecionado));
            }
        }

        public EnumDose EnumDose
        {
            get => this.enumDose;
            set
            {
                if (this.enumDose == value)
                    return;
                this.enumDose = value;
                this.OnPropertyChanged(nameof(this.EnumDose));
            }
        }

        /// <summary>
        /// Controller model whose ComandoAtual is read when the screen starts and written on
        /// confirm; set once in the constructor.
        /// </summary>
        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        /// <summary>
        /// Shared configuration object; its ModeloAplicacaoControladorFertil supplies the preset
        /// doses and the two commands run on confirm.
        /// </summary>
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => this.configuracaoFertil;
            set
            {
                if (Equals(this.configuracaoFertil, value))
                    return;
                this.configuracaoFertil = value;
                this.OnPropertyChanged(nameof(this.ConfiguracaoFertil));
            }
        }

        public ICommand BtnVoltar => this.comandoBtnVoltar;

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;

        public ICommand ComandoDose { get; }


        #endregion

        #region [ MÉTODOS ]

        /// <summary>
        /// Re-reads the mode each time the screen runs, so reopening it reflects whatever
        /// TaxaVariada holds now rather than the constructor defaults; exactly one of the two menu
        /// flags ends up true.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {

            MenuVistaDoseVariada = ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.TaxaVariada;
            MenuVistaDoseFixa = !ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.TaxaVariada;

            return Task.CompletedTask;
        }


        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Maps EnumDose onto the three selection flags so that only the matching one is true; e.g.
        /// with EnumDose set to Dose3 the flags become false, false, true. Any other value leaves
        /// all three flags as they were.
        /// </summary>
        private void TaskDose()
        {
            if (EnumDose == EnumDose.Dose1)
            {
                DoseUmSelecionado = true;
                DoseDoisSelecionado = false;
                DoseTresSelecionado = false;
            }
            else if (EnumDose == EnumDose.Dose2)
            {
                DoseUmSelecionado = false;
                DoseDoisSelecionado = true;
                DoseTresSelecionado = false;
            }
            else if (EnumDose == EnumDose.Dose3)
            {
                DoseUmSelecionado = false;
                DoseDoisSelecionado = false;
                DoseTresSelecionado = true;
            }
        }

        /// <summary>
        /// Order matters here: the shape-loading command runs first and only in variable mode,
        /// BuscarDose then updates ComandoAtual, and only after that do the alter-command and
        /// alter-parameter commands run, so they execute with the new mode and dose already in
        /// place; the screen is popped last.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            if (this.MenuVistaDoseVariada)
            {
                // null! passes a null command parameter while silencing the nullable warning; the
                // two controller commands below are called the same way.
                ConfiguracaoFertil.ExibirCarregarShape.Execute(null!);
            }

            BuscarDose();

            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ComandoAlterarComando.Execute(null!);
            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ComandoAlteraParametro.Execute(null!);
            await this.NavigationController.PopAsync(this).WithSync();
        }

        /// <summary>
        /// Fixed mode clears TaxaVariada and copies the selected preset into DoseProduto1; e.g.
        /// EnumDose Dose2 with a Dose2 preset of 150 sets DoseProduto1 to 150. An unset preset
        /// falls back to its type's default value, and an EnumDose outside the three cases leaves
        /// DoseProduto1 unchanged. Variable mode only sets TaxaVariada and leaves DoseProduto1 as
        /// it was.
        /// </summary>
        private void BuscarDose()
        {
            if (MenuVistaDoseFixa)
            {
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.TaxaVariada = false;

                switch (EnumDose)
                {
                    case EnumDose.Dose1:
                        ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.DoseProduto1 = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ParametrosEditavel.Dose1.GetValueOrDefault();
                        break;
                    case EnumDose.Dose2:
                        ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.DoseProduto1 = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ParametrosEditavel.Dose2.GetValueOrDefault();
                        break;
                    case EnumDose.Dose3:
                        ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.DoseProduto1 = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ParametrosEditavel.Dose3.GetValueOrDefault();
                        break;
                }
            }
            else
            {
                ModeloAplicacaoControladorFertilMotorHidraulico.ComandoAtual.TaxaVariada = true;
            }
        }

        /// <summary>
        /// Leaves the screen without touching ComandoAtual or running any controller command.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }

        #endregion

    }
}
