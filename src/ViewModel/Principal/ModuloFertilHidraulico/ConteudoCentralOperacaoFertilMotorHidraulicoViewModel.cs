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
        private MenusInterativosDoPopUp zo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConfiguracaoFertil zp;

        #endregion

        #region Constructors

        /// <summary>
        /// Construtor do ConteudoCentralOperacaoFertilMotorHidraulico.
        /// </summary>
        /// <param name="menusInterativosDoPopUp">Lista de Componentes Interativos.</param>
        public ConteudoCentralOperacaoFertilMotorHidraulicoViewModel(ConfiguracaoFertil configuracaoFertil, MenusInterativosDoPopUp menusInterativosDoPopUp)
        {
            ConfiguracaoFertil = configuracaoFertil;
            MenusInterativosDoPopUp = menusInterativosDoPopUp;
        }


        #endregion

        #region Produce / Consume Properties

        public MenusInterativosDoPopUp MenusInterativosDoPopUp
        {
            get => zo;
            set
            {
                if (Equals(zo, value)) return;
                zo = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MenusInterativosDoPopUp)));
            }
        }

        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => zp;
            set
            {
                if (Equals(zp, value)) return;
                zp = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfiguracaoFertil)));
            }
        }

        #endregion

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

    }
}
