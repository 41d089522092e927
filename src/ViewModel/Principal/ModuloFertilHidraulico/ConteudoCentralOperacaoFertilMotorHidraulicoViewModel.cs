/*
 * Holds the configuration and the popup menu set that a view binds to, both passed to the
 * constructor and exposed as properties. Each setter stores a new value only when Equals reports a
 * difference, then raises PropertyChanged through OnPropertyChanged. Replacing either object
 * therefore refreshes bindings, while reassigning the same one does not.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico
{
    public class ConteudoCentralOperacaoFertilMotorHidraulicoViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        #region Event Handlers

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Produce / Consume Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MenusInterativosDoPopUp menusInterativosDoPopUp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConfiguracaoFertil configuracaoFertil;

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor do ConteudoCentralOperacaoFertilMotorHidraulico.
        /// </summary>
        /// <param name="menusInterativosDoPopUp">Lista de Componentes Interativos.</param>
        public ConteudoCentralOperacaoFertilMotorHidraulicoViewModel(ConfiguracaoFertil configuracaoFertil, MenusInterativosDoPopUp menusInterativosDoPopUp)
        {
            // Goes through the setters, so a null argument leaves the field null and raises
            // nothing; any event raised here has no subscribers yet.
            ConfiguracaoFertil = configuracaoFertil;
            MenusInterativosDoPopUp = menusInterativosDoPopUp;
        }


        #endregion

        #region Produce / Consume Properties

        public MenusInterativosDoPopUp MenusInterativosDoPopUp
        {
            get => menusInterativosDoPopUp;
            set
            {
                // Equals is true for the same reference or for both null, so only a different
                // object triggers the notification.
                if (Equals(menusInterativosDoPopUp, value)) return;
                menusInterativosDoPopUp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenusInterativosDoPopUp)));
            }
        }

        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => configuracaoFertil;
            set
            {
                if (Equals(configuracaoFertil, value)) return;
                configuracaoFertil = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfiguracaoFertil)));
            }
        }

        #endregion

        /// <summary>
        /// Invokes subscribers synchronously on the calling thread and does nothing when none are
        /// attached.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

    }
}
