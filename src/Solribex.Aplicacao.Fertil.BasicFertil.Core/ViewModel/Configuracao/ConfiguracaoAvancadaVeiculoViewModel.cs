using Solribex.Aplicacao.Fertil.BasicFertil.Core.Modelo;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Aplicacao.Fertil.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Servicos.ModeloAplicacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Embarcado;
using Solribex.Maquina.Pulverizacao.Mensagens;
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
