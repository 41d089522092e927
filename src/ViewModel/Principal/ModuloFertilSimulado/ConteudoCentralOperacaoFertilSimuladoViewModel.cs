/*
 * Holds the fertilizer configuration object for the simulated operation screen and raises
 * PropertyChanged whenever a different object replaces it.
 */
using System;
using System.ComponentModel;
using PropertyChanged;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilSimulado
{
    public class ConteudoCentralOperacaoFertilSimuladoViewModel : IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged, IDisposable
    {
        private Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.ConfiguracaoFertil configuracaoFertil;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public ConteudoCentralOperacaoFertilSimuladoViewModel(Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.ConfiguracaoFertil configuracaoFertil)
        {
            // Goes through the property setter rather than the field, so the equality guard and
            // the change notification run here too. No handler can be attached yet during
            // construction, so nothing observes this first event.
            ConfiguracaoFertil = configuracaoFertil;
        }

        public Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil.ConfiguracaoFertil ConfiguracaoFertil
        {
            get => configuracaoFertil;

            set
            {
                // object.Equals accepts null on either side, so replacing null with null, or a
                // value with an equal one, raises no event. Equality follows ConfiguracaoFertil's
                // Equals, which is reference identity unless that type overrides it.
                if (object.Equals(configuracaoFertil, value))
                {
                    return;
                }

                configuracaoFertil = value;
                OnPropertyChanged(nameof(ConfiguracaoFertil));
            }
        }

        public void Dispose()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising with no subscribers a no-op instead of a
            // NullReferenceException.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
