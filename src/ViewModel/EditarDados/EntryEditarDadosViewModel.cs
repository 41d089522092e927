/*
 * Backs a page that edits one value. OnRunStarting converts the input to the output type for
 * binding and keeps the original input. The confirm command pops the page and then finishes with
 * the bound value. The back command and the hardware back handler pop the page and then finish
 * with the original input instead, so any edit is discarded. All conversions use the current
 * culture.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.EditarDados
{
    /// <summary>
    /// ViewModel da página de Entry dos sensores (delegado após ser atribuido o behavior nessa aplicação).
    /// </summary>
    public class EntryEditarDadosViewModel<TInput, TOutPut> : PresentationModelBase<TInput, TOutPut>
    {
        /// <summary>
        /// Both commands are created once in the constructor and exposed as ICommand for binding.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        private readonly NavigationController navigationController;

        /// <summary>
        /// Holds the input given at run start, which the cancel paths return instead of the edited
        /// value.
        /// </summary>
        private TInput valorAntigo;

        private TOutPut _valorBindado;

        /// <summary>
        /// .ctor
        /// </summary>
        public EntryEditarDadosViewModel(NavigationController navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar, SynchronizationBehavior.Application, true);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar, SynchronizationBehavior.Application, true);

            this.navigationController = navigationController;

            // Zero, converted into each generic type, gives both fields a value before
            // OnRunStarting replaces them. For example, a string TOutPut starts as "0".
            ValorBindado = (TOutPut)Convert.ChangeType(0f, typeof(TOutPut), System.Globalization.CultureInfo.CurrentCulture);
            valorAntigo = (TInput)Convert.ChangeType(0f, typeof(TInput), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// ValorBindado.
        /// </summary>
        public TOutPut ValorBindado
        {
            get => _valorBindado;
            set
            {
                // Skips the change notification when the value is unchanged.
                if (Equals(_valorBindado, value)) return;
                _valorBindado = value;
                OnPropertyChanged(nameof(ValorBindado));
            }
        }

        /// <summary>
        /// BtnConfirmar.
        /// </summary>
        public ICommand BtnConfirmar => comandoBtnConfirmar;

        /// <summary>
        /// BtnVoltar.
        /// </summary>
        public ICommand BtnVoltar => comandoBtnVoltar;

        /// <summary>
        /// Tarefa de voltar através do botão voltar físico da CPU.
        /// </summary>
        public async void VoltarComBackButtonPressAsync()
        {
            await navigationController.PopAsync().WithSync();
            // Converts to the runtime type of the bound value rather than to TOutPut. The result
            // is the original input, not the edit.
            await Finish((TOutPut)Convert.ChangeType(valorAntigo, ValorBindado.GetType(), System.Globalization.CultureInfo.CurrentCulture)).WithSync();
        }

        /// <summary>
        /// OnRunStarting.
        /// </summary>
        protected override Task OnRunStarting(TInput input)
        {
            // The conversion is culture-dependent. For example, the string "12,5" becomes 12.5 for
            // a float output under a culture that uses a comma as the decimal separator.
            ValorBindado = (TOutPut)Convert.ChangeType(input, typeof(TOutPut), System.Globalization.CultureInfo.CurrentCulture);
            valorAntigo = input;
            return base.OnRunStarting(input);
        }

        /// <summary>
        /// Task para o botão de confirmar.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            // The page is popped before Finish, so the result is delivered after navigation back.
            await navigationController.PopAsync().WithSync();
            await Finish(ValorBindado).WithSync();
        }

        /// <summary>
        /// Task para o botão de voltar.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await navigationController.PopAsync().WithSync();
            // Same result as the hardware back path: the original value is returned.
            await Finish((TOutPut)Convert.ChangeType(valorAntigo, ValorBindado.GetType(), System.Globalization.CultureInfo.CurrentCulture)).WithSync();
        }
    }
}
