/*
 * Backs a settings screen with an int and two float timing values bound to the view, each setter
 * notifying the view only on a real change. Confirm and back both pop this view model from the
 * navigation stack with no output. Nothing is read on start or written on finish, since both
 * lifecycle hooks return an already completed task.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Infraestrutura;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class InerciaDoCorteDeSecaoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        #region Atributos Bindaveis

        int produto;
        float numTempoAberturaDaSecao;
        float numTempoFechamentoDaSecao;
        #endregion

        public InerciaDoCorteDeSecaoViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog)
            : base(bus, messageDialog, navigationController)
        {
            // Both commands are created once here and stay fixed for the view model's lifetime.
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
        }

        #region Atributos Bindados

        public int Produto
        {
            get => produto;
            set
            {
                // Skipping equal assignments avoids a change notification loop when the view
                // writes back the value it just read.
                if (produto == value)
                    return;
                produto = value;
                OnPropertyChanged(nameof(Produto));
            }
        }

        public float NumTempoAberturaDaSecao
        {
            get => numTempoAberturaDaSecao;
            set
            {
                // The float comparison is exact, so only a bit-identical value is skipped, and NaN
                // always notifies.
                if (numTempoAberturaDaSecao == value)
                    return;
                numTempoAberturaDaSecao = value;
                OnPropertyChanged(nameof(NumTempoAberturaDaSecao));
            }
        }

        public float NumTempoFechamentoDaSecao
        {
            get => numTempoFechamentoDaSecao;
            set
            {
                if (numTempoFechamentoDaSecao == value)
                    return;
                numTempoFechamentoDaSecao = value;
                OnPropertyChanged(nameof(NumTempoFechamentoDaSecao));
            }
        }

        #endregion
        #region Comandos Bindados
        public ICommand BtnConfirmar => comandoBtnConfirmar;
        public ICommand BtnVoltar => comandoBtnVoltar;
        #endregion

        #region Ciclo de Vida do Modelo
        /// <summary>
        /// The input type is Void, so the fields keep their default of zero when the screen opens.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }
        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }
        #endregion
        private async Task TaskBtnConfirmar()
        {
            // The pop carries no result, so a caller cannot tell confirm from back through this
            // call.
            await NavigationController.PopAsync<Void, Void>(this).WithSync();
        }
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync<Void, Void>(this).WithSync();
        }
    }
}
