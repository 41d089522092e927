/*
 * Abstract base view model for screens that take an input and return a result. It holds the bus,
 * dialog and navigation services passed to the constructor, and a loading flag that raises change
 * notification. Subclasses supply the confirm and back commands. Returning pops the navigation
 * stack unless the screen is a popup, then finishes with the given result.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Validation;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel
{
    public abstract class ModeloApresentacao<TInput, TResult> : PresentationModelBase<TInput, TResult>
    {
        protected ModeloApresentacao(Bus bus, MessageDialog messageDialog, NavigationController navigationController)
        {
            Requires.NotNull(bus, nameof (bus));
            Requires.NotNull(messageDialog, nameof (messageDialog));
            Requires.NotNull(navigationController, nameof (navigationController));
            Bus = bus;
            MessageDialog = messageDialog;
            NavigationController = navigationController;
            // The field already defaults to false, so this assignment hits the setter's early
            // return and raises no PropertyChanged.
            ExibirCarregamento = false;
        }

        public Bus Bus { get; }

        public NavigationController NavigationController { get; }

        public MessageDialog MessageDialog { get; }

        [Display(Name = "ExibirCarregamento", GroupName = "Dados", Order = 1)]
        public bool ExibirCarregamento
        {
            get
            {
                return _ExibirCarregamento;
            }
            set
            {
                // Assigning the current value returns early, so bindings are notified only on a
                // real change.
                if (_ExibirCarregamento == value)
                    return;
                _ExibirCarregamento = value;
                OnPropertyChanged(nameof (ExibirCarregamento));
            }
        }

        public void VoltarComBackButtonPressAsync(TResult retorno, bool isPopUp = false)
        {
            // The async lambda becomes an Action, so RunSynchronously returns once the lambda
            // reaches its first await that does not complete immediately.
            new Task(async () =>
            {
                // Popups skip the pop and leave the navigation stack unchanged; both paths still
                // reach Finish, after any pop.
                if (!isPopUp)
                    await NavigationController.PopAsync().WithSync();
                await base.Finish(retorno).WithSync<bool>();
            }).RunSynchronously();
        }

        /// <summary>
        /// Subclasses supply the confirm and back commands that the view binds to.
        /// </summary>
        public abstract ICommand BtnConfirmar { get; }

        public abstract ICommand BtnVoltar { get; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ExibirCarregamento;
    }
}
