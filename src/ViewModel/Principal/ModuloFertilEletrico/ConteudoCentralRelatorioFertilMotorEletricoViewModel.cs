/*
 * Central content for the report screen, holding the shared ConfiguracaoFertil and a button
 * command that is built once in the constructor.
 */
using PropertyChanged;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico
{
    [AddINotifyPropertyChangedInterface]
    public class ConteudoCentralRelatorioFertilMotorEletricoViewModel : IModeloApresentacaoConteudoPrincipal
    {
        public ConteudoCentralRelatorioFertilMotorEletricoViewModel
            (ConfiguracaoFertil configuracaoFertil)
        {
            ConfiguracaoFertil = configuracaoFertil;
            // The command is created before any binding can read it, and the property is get-only,
            // so views always bind to this one instance.
            BotaoAbrirRelatorioControladorNenhum =
                new SynchronizedCommand(AbrirRelatorioControladorNenhum);
        }


        #region Propriedades

        public ConfiguracaoFertil ConfiguracaoFertil { get; set; }
        #endregion
        

        #region Procedimentos

        public SynchronizedCommand BotaoAbrirRelatorioControladorNenhum { get; }

        private void AbrirRelatorioControladorNenhum()
        {
         
        }

        #endregion
    }
}
