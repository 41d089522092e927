/*
 * Edits one value of any pair of convertible types: on start the TInput received from navigation
 * is converted to TOutPut for binding and also kept unchanged. Confirm pops with the edited bound
 * value, while back pops with the kept input converted again to the bound value's type, so the
 * caller gets a TOutPut either way. Every conversion goes through Convert.ChangeType with the
 * current culture, so both types must be convertible from each other and from int.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Infraestrutura;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class TamanhoDasSecoesViewModel<TInput, TOutPut> : ModeloApresentacaoBase<TInput, TOutPut>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        /// <summary>
        /// Kept so the commands pop through the same controller that was passed in.
        /// </summary>
        private readonly NavigationController navigationController;

        private TInput valorAntigo;

        #region Atributos Bindaveis

        TOutPut valorBindado;
        #endregion

        public TamanhoDasSecoesViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            this.navigationController = navigationController;
            // Defaults come from int 0, for example 0 for double or "0" for string, and a type
            // that int cannot convert to throws InvalidCastException here.
            ValorBindado = (TOutPut)Convert.ChangeType(default(int), typeof(TOutPut), System.Globalization.CultureInfo.CurrentCulture);
            valorAntigo = (TInput)Convert.ChangeType(default(int), typeof(TInput), System.Globalization.CultureInfo.CurrentCulture);
        }

        #region Atributos Bindados

        public TOutPut ValorBindado
        {
            get => valorBindado;
            set
            {
                // object.Equals compares the generic values and handles null, which == cannot do
                // on an unconstrained type parameter.
                if (object.Equals(valorBindado, value))
                    return;
                valorBindado = value;
                OnPropertyChanged("ValorBindado");
            }
        }

        #endregion
        #region Comandos Bindados
        
        public ICommand BtnConfirmar => comandoBtnConfirmar;
        public ICommand BtnVoltar => comandoBtnVoltar;
        #endregion

        #region Ciclo de Vida do Modelo
        protected override Task OnRunStarting(TInput input)
        {
            // Culture affects conversions to string, for example double 1.5 becomes "1,5" under a
            // comma-decimal culture, and an out-of-range value such as 300 into byte throws
            // OverflowException.
            ValorBindado = (TOutPut)Convert.ChangeType(input, typeof(TOutPut), System.Globalization.CultureInfo.CurrentCulture);
            valorAntigo = input;
            return Task.CompletedTask;
        }
        protected override Task OnRunFinishing()
        {            
            return Task.CompletedTask;
        }
        #endregion
        private async Task TaskBtnConfirmar()
        {
            await navigationController.PopAsync<TInput, TOutPut>(this, ValorBindado).WithSync();
        }
        private async Task TaskBtnVoltar()
        {
            // The target type is taken from the current bound value at runtime, so ValorBindado
            // must be non-null when back is pressed.
            await navigationController.PopAsync<TInput, TOutPut>(this, (TOutPut)Convert.ChangeType(valorAntigo, ValorBindado.GetType(), System.Globalization.CultureInfo.CurrentCulture)).WithSync();
        }

    }
}
