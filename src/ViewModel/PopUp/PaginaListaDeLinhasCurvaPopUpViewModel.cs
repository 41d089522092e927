/*
 * Drives a pop-up that lists the saved AB guidance lines whose names contain Curva, read from the
 * shared guidance-vehicle controller model. The constructor subscribes to that model's saved-line
 * collection, so every change rebuilds the filtered list, which replaces TipoDeLinhaCurva and
 * notifies the view. Picking a line makes it the controller's selected line, runs its paint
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
    public class PaginaListaDeLinhasCurvaPopUpViewModel : ModeloApresentacaoBase<Void, Void>
    {
        public PaginaListaDeLinhasCurvaPopUpViewModel(Bus bus, MessageDialog messageDialog, NavigationController navigationController, ModeloAplicacaoControladorVeiculoGuia modeloAplicacaoControladorVeiculoGuia) 
            : base(bus, messageDialog, navigationController)
        {
            ModeloAplicacaoControladorVeiculoGuia = modeloAplicacaoControladorVeiculoGuia;
            ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.CollectionChanged -= OnLinhasAbGuardadasCollectionChanged;
            ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.CollectionChanged += OnLinhasAbGuardadasCollectionChanged;

            // string.Contains is an ordinal, case-sensitive test, so a name such as Linha Curva 2
            // is listed but one spelled curva is not.
            TipoDeLinhaCurva = new ObservableCollection<string>(ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Where(x => x.Contains("Curva")));
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ObservableCollection<string> _tipoDeLinhaCurva;
        
        public ObservableCollection<string> TipoDeLinhaCurva
        {
            get => _tipoDeLinhaCurva;
            set
            {
                // The current instance is compared with the new one, so assigning the same
                // collection again raises no notice.
                if (Equals(TipoDeLinhaCurva, value)) return;
                _tipoDeLinhaCurva = value;

                OnPropertyChanged();
            }
        }

        public ModeloAplicacaoControladorVeiculoGuia ModeloAplicacaoControladorVeiculoGuia { get; }

        public void ApagarLinhaCurvaSelecionadaGerenciarAb(string selectedLine)
        {
            // Only names in the current Curva list can be deleted, so other names are ignored.
            // Removing a line from the shared collection fires CollectionChanged, which rebuilds
            // this list.
            if (!TipoDeLinhaCurva.Contains(selectedLine)) return;
            ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Remove(selectedLine);
        }

        public void LinhaSelecionadaCurvaPopUp(string selectedLineCurve)
        {
            // This checks the full saved list rather than the Curva filter, so any saved name is
            // accepted. The pop is not awaited, so the method returns before the page has left the
            // stack.
            if (!ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Contains(selectedLineCurve)) return;
            ModeloAplicacaoControladorVeiculoGuia.LinhaAbGuardadaSelecionada = selectedLineCurve;
            ModeloAplicacaoControladorVeiculoGuia.ComandoPintarLinhaAbGuardadaSelecionada.Execute(null);
            NavigationController.PopAsync(this);
        }

        public void FecharPopUpGerenciarAB(string popUpListaVisual)
        {
            // Only a null argument stops the close; any other value pops the pop-up, and the value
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
            // A new collection is built on every change, so the setter always sees a different
            // instance and raises the notice. ObservableCollection compares by reference, so two
            // lists with the same contents still count as different.
            TipoDeLinhaCurva = new ObservableCollection<string>(ModeloAplicacaoControladorVeiculoGuia.LinhasAbGuardadas.Where(x => x.Contains("Curva")));
        }
    }
}
