/*
 * A menu view model holding the popup interactive menus supplied at construction and a
 * controller-type value, with each setter notifying bindings only on a real change. The bus,
 * dialog and navigation controller go to the base class, and the run-start and run-finish hooks
 * complete immediately.
 */
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.Menu
{
    public class MenuComCorteUmMotorViewModel : ModeloApresentacaoBase<Void, Void>
    {
        public MenuComCorteUmMotorViewModel(Bus bus, MessageDialog messageDialog,
            NavigationController navigationController, MenusInterativosDoPopUp menusInterativosDoPopUp) : base(bus,
            messageDialog, navigationController)
        {
            // Set through the property, so a non-null argument notifies once during construction.
            // A null argument matches the default field value and is skipped without notification.
            MenusInterativosDoPopUp = menusInterativosDoPopUp;
        }

        #region Propriedades

        private MenusInterativosDoPopUp menusInterativosDoPopUp;

        public MenusInterativosDoPopUp MenusInterativosDoPopUp
        {
            get => menusInterativosDoPopUp;
            set
            {
                // The static Equals(object, object) accepts null on either side, so assigning or
                // clearing null never throws here.
                if (Equals(menusInterativosDoPopUp, value)) return;
                menusInterativosDoPopUp = value;
                OnPropertyChanged(nameof(MenusInterativosDoPopUp));
            }
        }

        #endregion

        private ListaTipoControlador listaTipoControlador;

        public ListaTipoControlador ListaTipoControlador
        {
            get => listaTipoControlador;
            set
            {
                if (listaTipoControlador == value) return;
                listaTipoControlador = value;
                OnPropertyChanged(nameof(ListaTipoControlador));
            }

        }
        #region ModeloApresentacaoBase

        /// <summary>
        /// Both lifecycle hooks return Task.CompletedTask, so running this view model starts and
        /// ends with no awaited work.
        /// </summary>
        protected override System.Threading.Tasks.Task OnRunFinishing() => System.Threading.Tasks.Task.CompletedTask;
        protected override System.Threading.Tasks.Task OnRunStarting(Void input) => System.Threading.Tasks.Task.CompletedTask;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
