/*
 * Central content for the electric-motor fertilizer configuration screen that only holds the
 * ConfiguracaoFertil it is given. The selector passes itself here, so this content reads the same
 * object as the other three central contents.
 */
using PropertyChanged;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico
{
    /// <summary>
    /// Fody PropertyChanged weaves change notification into the ConfiguracaoFertil setter.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ConteudoCentralConfiguracaoFertilMotorEletricoViewModel : IModeloApresentacaoConteudoPrincipal
    {
        #region Construtor

        public ConteudoCentralConfiguracaoFertilMotorEletricoViewModel
            (ConfiguracaoFertil configuracaoFertil) => ConfiguracaoFertil = configuracaoFertil;

        #endregion

        #region Propriedades

        public ConfiguracaoFertil ConfiguracaoFertil { get; set; }

        #endregion
    }
}
