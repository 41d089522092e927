/*
 * Backs a GPS information screen. It holds the selector object handed to the constructor so a view
 * can bind to it, and offers confirm and back commands that both pop the page. The selector is
 * stored through its property, which raises a change notice only when a different object arrives.
 * The run hooks do nothing, so no data is loaded or released when the page opens or closes.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao
{
    public class InformacaoDoGpsViewModel : ModeloApresentacaoBase<Void, Void>
    {
        /// <summary>
        /// Hides the backing field from debugger variable windows, so the property is what shows
        /// there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia _seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;

        public InformacaoDoGpsViewModel(Solribex.Framework.Aplicacao.Messaging.Bus bus, Solribex.Presentation.View.NavigationController navigationController, Solribex.Presentation.View.MessageDialog messageDialog, SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia)
            : base(bus, messageDialog, navigationController)
        {
            // Setting through the property instead of the field raises OnPropertyChanged here when
            // the argument is not null, because the field starts null and Equals(null, value) is
            // then false. A null argument stores nothing new and raises no notice.
            SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia = seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;
            this.comandoBtnConfirmar =  new Solribex.Presentation.View.SynchronizedCommand(this.TaskBtnConfirmar, Solribex.Presentation.View.SynchronizationBehavior.Silenced, reentrancyPrevention: true);
            this.comandoBtnVoltar = new Solribex.Presentation.View.SynchronizedCommand(this.TaskBtnVoltar, Solribex.Presentation.View.SynchronizationBehavior.Silenced, reentrancyPrevention: true);
        }
        
        public SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia
        {
            get => _seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;
            set
            {
                // With two arguments, Equals here means object.Equals: two nulls count as equal,
                // and otherwise the stored value's own Equals decides. A match leaves the field
                // unchanged and sends no notice.
                if (Equals(_seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia, value)) return;
                _seletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia = value;
                OnPropertyChanged();
            }
        }

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public ICommand BtnVoltar => this.comandoBtnVoltar;
        
        
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// Confirm and back run the same awaited pop, so neither keeps any change before the page
        /// leaves.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
        
        private readonly Solribex.Presentation.View.SynchronizedCommand comandoBtnConfirmar;
        private readonly Solribex.Presentation.View.SynchronizedCommand comandoBtnVoltar;
    }
}
