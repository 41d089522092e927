/*
 * Abstract base for presentation models: it passes the bus, message dialog and navigation
 * controller to Requires.NotNull, then exposes them as read-only properties for subclasses. It
 * also holds a loading flag that notifies bound views only when its value actually changes. Its
 * back-navigation helper pops this model with a TResult.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Validation;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel
{
    public abstract class ModeloApresentacaoBase<TInput, TResult> : PresentationModelBase<TInput, TResult>
    {
        protected ModeloApresentacaoBase(
          Bus bus,
          MessageDialog messageDialog,
          NavigationController navigationController)
        {
            Requires.NotNull(bus, "bus");
            Requires.NotNull(messageDialog, nameof(messageDialog));
            Requires.NotNull(navigationController, nameof(navigationController));

            Bus = bus;
            MessageDialog = messageDialog;
            NavigationController = navigationController;

            // The loading flag starts on. Because the backing field defaults to false, this setter
            // call also raises one change notification during construction.
            ExibirCarregamento = true;
        }

        public Bus Bus { get; }
        public NavigationController NavigationController { get; }
        public MessageDialog MessageDialog { get; }

        [Display(Name = "ExibirCarregamento", GroupName = "Dados", Order = 1)]
        public bool ExibirCarregamento
        {
            get
            {
                return exibirCarregamento;
            }

            set
            {
                // Skipping equal values keeps redundant change notifications from reaching bound
                // views.
                if (exibirCarregamento == value)
                    return;
                exibirCarregamento = value;
                OnPropertyChanged(nameof(ExibirCarregamento));
            }
        }

        private bool exibirCarregamento;

        /// <summary>
        /// Navega para a ViewModel anterior, usado quando um evento de hardware é executado, como o BackButtonPress.
        /// </summary>
        /// <param name="retorno">Retorno de TResult.</param>
        /// <returns>Tarefa executando o Pop.</returns>
        public async Task VoltarComBackButtonPressAsync(TResult retorno)
        {
            await NavigationController.PopAsync(this, retorno).WithSync();
        }
    }
}
