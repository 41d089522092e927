/*
 * Presents one ConfiguracaoFertil as main content for the report area and exposes a command for a
 * view to bind to. The command is built in the constructor before the configuration is set, so it
 * already exists when a view first reads the instance. The configuration setter raises
 * PropertyChanged only when the new value differs from the stored one.
 */
using PropertyChanged;
using System.ComponentModel;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilNenhum
{
    public class ConteudoCentralRelatorioFertilNenhumViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        private ConfiguracaoFertil _ConfiguracaoFertil;

        public ConteudoCentralRelatorioFertilNenhumViewModel(ConfiguracaoFertil configuracaoFertil)
        {
            // Created once and exposed through a get-only property, so every binding sees the same
            // command object for the lifetime of this view model.
            BotaoAbrirRelatorioControladorNenhum = new SynchronizedCommand(AbrirRelatorioControladorNenhum, SynchronizationBehavior.WaitUntilLastExecutionComplete, true);

            ConfiguracaoFertil = configuracaoFertil;
        }

        #region Eventos
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Propriedades
        [DoNotNotify]
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get { return _ConfiguracaoFertil; }
            set
            {
                if (Equals(_ConfiguracaoFertil, value))
                    return;
                _ConfiguracaoFertil = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfiguracaoFertil)));
            }
        }

        public SynchronizedCommand BotaoAbrirRelatorioControladorNenhum { get; }
        #endregion

        #region Metodos Privados
        private void AbrirRelatorioControladorNenhum()
        {
        }
        #endregion

        #region Metodos Protegidos
        /// <summary>
        /// The null-conditional call reads the event delegate once, so with no subscribers this
        /// does nothing instead of throwing a NullReferenceException.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
        #endregion
    }
}
