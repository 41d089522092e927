// Stand-in for the machine framework's fertiliser configuration: the screen-level handle on the fertiliser
// controller that every configuration, test and report screen reaches through; the module selectors derive from it.
using System.Collections.ObjectModel;
using System.Windows.Input;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    public class ConfiguracaoFertil : PresentationModelBase<SessaoDoDispositivo, Void>
    {
        public ConfiguracaoFertil(ModeloAplicacaoControladorFertil modeloAplicacaoControladorFertil)
        {
            ModeloAplicacaoControladorFertil = modeloAplicacaoControladorFertil;
            ColecaoDeInformacaoShapePoligono = new ObservableCollection<GeoPolygon2D>();
            ExibirCarregarShape = new SynchronizedCommand(CarregarShape);
        }

        public ModeloAplicacaoControladorFertil ModeloAplicacaoControladorFertil { get; }

        /// <summary>The polygons of the variable-rate map loaded for the work.</summary>
        public ObservableCollection<GeoPolygon2D> ColecaoDeInformacaoShapePoligono { get; }

        /// <summary>Loads the variable-rate map: the polygons of the selected work.</summary>
        public ICommand ExibirCarregarShape { get; }

        /// <summary>Opens the fertiliser controller's configuration screen.</summary>
        public ICommand ExibirConfiguracaoFertil { get; protected set; }

        private void CarregarShape()
        {
            ColecaoDeInformacaoShapePoligono.Clear();
            if (ModeloAplicacaoControladorFertil.TrabalhoSelecionado != null)
                ColecaoDeInformacaoShapePoligono.Add(ModeloAplicacaoControladorFertil.TrabalhoSelecionado.Contorno);
        }
    }
}
