/*
 * Holds the ConfiguracaoFertil for the central navigation content. It raises PropertyChanged only
 * when Equals judges a new value different from the current one, and setting the same instance
 * again is ignored. The constructor assigns through that setter. Dispose has an empty body, so
 * disposing an instance leaves the configuration and any PropertyChanged subscribers in place.
 */
using System;
using System.ComponentModel;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilSimulado
{
    public class ConteudoCentralNavegacaoFertilSimuladoViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged, IDisposable
    {
        private ConfiguracaoFertil _ConfiguracaoFertil;

        public ConteudoCentralNavegacaoFertilSimuladoViewModel(ConfiguracaoFertil configuracaoFertil)
        {
            ConfiguracaoFertil = configuracaoFertil;
        }

        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => _ConfiguracaoFertil;
            set
            {
                if (Equals(_ConfiguracaoFertil, value))
                    return;
                _ConfiguracaoFertil = value;
                OnPropertyChanged(nameof(ConfiguracaoFertil));
            }
        }

        public void Dispose()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
