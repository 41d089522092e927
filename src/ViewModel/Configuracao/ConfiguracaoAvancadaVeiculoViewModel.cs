/*
 * Holds no state or behaviour: the class has only an empty parameterless constructor, with no
 * properties, commands or base class.
 */
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfiguracaoAvancadaVeiculoViewModel
    {
        public ConfiguracaoAvancadaVeiculoViewModel()
        {
        }
    }
}
