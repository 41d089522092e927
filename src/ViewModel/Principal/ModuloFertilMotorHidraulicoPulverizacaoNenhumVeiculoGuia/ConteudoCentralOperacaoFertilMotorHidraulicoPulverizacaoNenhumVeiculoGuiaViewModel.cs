/*
 * Stores the fertilizer configuration, the hydraulic-motor controller model and the pop-up menu
 * set handed to its constructor, and exposes them as properties for a main-content view to read.
 */
using System.ComponentModel;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia
{
    /// <summary>
    /// Holds no logic of its own; a view reaches each dependency through these properties, and
    /// INotifyPropertyChanged lets bindings subscribe for change notices.
    /// </summary>
    public class ConteudoCentralOperacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel :
        IModeloApresentacaoConteudoPrincipal, INotifyPropertyChanged
    {
        public ConteudoCentralOperacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel(
            ConfiguracaoFertil configuracaoFertil,
            ModeloAplicacaoControladorFertilMotorHidraulico
                modeloAplicacaoControladorFertilMotorHidraulico,
            MenusInterativosDoPopUp menusInterativosDoPopUp)
        {
            // References are kept as given with no null checks, so a null argument surfaces only
            // when a caller reads that property.
            ConfiguracaoFertil = configuracaoFertil;
            ModeloAplicacaoControladorFertilMotorHidraulico =
                modeloAplicacaoControladorFertilMotorHidraulico;
            MenusInterativosDoPopUp = menusInterativosDoPopUp;
        }

        public MenusInterativosDoPopUp MenusInterativosDoPopUp { get; set; }

        public ConfiguracaoFertil ConfiguracaoFertil { get; set; }

        /// <summary>
        /// Get-only, so the controller model stays fixed after construction, while the
        /// configuration and menus can be replaced through their setters.
        /// </summary>
        public ModeloAplicacaoControladorFertilMotorHidraulico
            ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        /// <summary>
        /// Nullable because it has no handlers until a subscriber attaches one.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
