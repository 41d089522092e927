/*
 * Drives a pop-up that lists the saved AB guidance lines whose names contain Reta, read from the
 * shared guidance-vehicle controller model. The constructor subscribes to that model's saved-line
 * collection, so every change rebuilds the filtered list, which replaces TipoDeLinhaReta and
 * notifies the view. Choosing a line makes it the controller's selected line, runs its paint
 * command and pops the pop-up. Deleting a line removes it from the shared collection, and the
 * subscription then refreshes the list.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class PaginaListaDeLinhasRetaPopUpViewModel:ModeloApresentacaoBase<Void, Void>
    {
        public PaginaListaDeLinhasRetaPopUpViewModel(Bus bus, MessageDialog messageDialog, NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia modeloAplicacaoControladorVeiculoGuia) 
            : base(bus, messageDialog, navigationController)
        {
            ModeloAplicacaoControladorVeiculoGuia = modeloAplicacaoControladorVeiculoGuia;
            ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.CollectionChanged -= OnLinhasAbGuardadasCollectionChanged;
            ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.CollectionChanged += OnLinhasAbGuardadasCollectionChanged;

            // The filter is an ordinal, case-sensitive substring test, so a name such as Linha
            // Reta 1 is listed but one spelled reta is not.
            TipoDeLinhaReta = new ObservableCollection<string>(ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Where(x => x.Contains("Reta")));
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ObservableCollection<string> _tipoDeLinhaReta;

        
        public ObservableCollection<string> TipoDeLinhaReta
        {
            get => _tipoDeLinhaReta;
            set
            {
                // The current instance is compared with the new one, so assigning the same
                // collection again raises no notice.
                if (Equals(TipoDeLinhaReta, value)) return;
                _tipoDeLinhaReta = value;

                OnPropertyChanged();
            }
        }
        
        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }
        
        public void ApagarLinhaRetaSelecionadaGerenciarAb(string selectedLine)
        {
            // Only names in the current Reta list can be deleted, so other names are ignored. The
            // removal fires CollectionChanged on the shared collection, which rebuilds this list.
            if (!TipoDeLinhaReta.Contains(selectedLine)) return;
            ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Remove(selectedLine);
        }

        public void LinhaSelecionadaPopUp(string selectedLine)
        {
            // The check uses the full saved list rather than the Reta filter, so any saved name
            // passes. The pop is started but not awaited, so the method returns before the pop-up
            // has closed.
            if (!ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Contains(selectedLine)) return;
            ModeloAplicacaoControladorVeiculoGuia.LinhaAbGuardadaSelecionada = selectedLine;
            ModeloAplicacaoControladorVeiculoGuia.ComandoPintarLinhaAbGuardadaSelecionada.Execute(null);
            NavigationController.PopAsync(this);
        }
        
        public void FecharPopUpGerenciarAB(string popUpListaVisual)
        {
            // Only a null argument keeps the pop-up open; any other value closes it, and the value
            // itself is not used.
            if(popUpListaVisual == null) return;
            NavigationController.PopAsync(this);
        }
        
        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        private void OnLinhasAbGuardadasCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A fresh collection is built on every change, so the setter sees a different instance
            // and always notifies. ObservableCollection compares by reference, so equal contents
            // are still treated as a change.
            TipoDeLinhaReta = new ObservableCollection<string>(ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Where(x => x.Contains("Reta")));
        }
    }
}
