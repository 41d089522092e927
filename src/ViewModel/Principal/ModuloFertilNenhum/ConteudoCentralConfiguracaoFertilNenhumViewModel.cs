/*
 * Wraps one ConfiguracaoFertil for this mode's configuration screen. It raises PropertyChanged by
 * hand when that value is replaced by a non-equal one.
 */
using PropertyChanged;
using System;
using System.ComponentModel;
using Solribex.Dominio.Aplicacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilNenhum
{
    public class ConteudoCentralConfiguracaoFertilNenhumViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged, IDisposable
    {
        private ConfiguracaoFertil _ConfiguracaoFertil;

        public ConteudoCentralConfiguracaoFertilNenhumViewModel(ConfiguracaoFertil configuracaoFertil)
        {
            ConfiguracaoFertil = configuracaoFertil;
        }

        #region Eventos
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Propriedades
        /// <summary>
        /// DoNotNotify keeps the PropertyChanged.Fody weaver from injecting its own notification
        /// into this property, whose setter already raises the event; with both, listeners would
        /// get it twice.
        /// </summary>
        [DoNotNotify]
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get { return _ConfiguracaoFertil; }
            set
            {
                // The static Equals is true when both sides are null or equal, so reassigning the
                // same configuration raises nothing.
                if (Equals(_ConfiguracaoFertil, value))
                    return;
                _ConfiguracaoFertil = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfiguracaoFertil)));
            }
        }
        #endregion

        #region Metodos Publicos
        public void Dispose()
        {
        }
        #endregion

        #region Metodos Protegidos
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
        #endregion
    }
}
