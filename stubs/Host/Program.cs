// Stand-in for the iSeries2 terminal shell: starts the simulated machine with the controllers given on the
// command line, builds the application's container, opens the device session and runs the fertiliser application.
using System;
using System.Linq;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.InversaoDependencia;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Maquina;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Terminal;

namespace Solribex.Host
{
    internal static class Program
    {
        private static readonly string[] Fertil = { "Nenhum", "MotorHidraulico", "MotorHidraulicoDoisProdutos", "MotorEletrico", "Simulado" };
        private static readonly string[] Pulverizacao = { "Nenhum", "Simulado", "PonteH", "PonteHDoisProdutos", "Transistor", "TransistorDoisProdutos" };
        private static readonly string[] Veiculo = { "Nenhum", "Guia" };

        private static readonly string[] Configuracoes =
        {
            "Nenhum/Nenhum/Nenhum", "MotorHidraulico/Nenhum/Nenhum", "MotorEletrico/Nenhum/Nenhum", "Simulado/Simulado/Guia",
            "MotorHidraulico/Nenhum/Guia", "MotorHidraulicoDoisProdutos/Transistor/Guia", "MotorHidraulicoDoisProdutos/Transistor/Nenhum",
            "MotorHidraulicoDoisProdutos/PonteH/Guia", "MotorHidraulicoDoisProdutos/PonteH/Nenhum", "MotorHidraulico/TransistorDoisProdutos/Guia",
            "MotorHidraulico/TransistorDoisProdutos/Nenhum", "MotorHidraulico/PonteHDoisProdutos/Guia", "MotorHidraulico/PonteHDoisProdutos/Nenhum",
        };

        private static int Main(string[] args)
        {
            var partes = args.Length == 1 ? args[0].Split('/') : new string[0];
            if (partes.Length != 3 || !Fertil.Contains(partes[0]) || !Pulverizacao.Contains(partes[1]) || !Veiculo.Contains(partes[2]))
            {
                Console.WriteLine("Uso: Solribex.Host Fertil/Pulverizacao/Veiculo, um de: " + string.Join(", ", Configuracoes));
                return 2;
            }

            AppDomain.CurrentDomain.UnhandledException += (s, e) => Console.WriteLine("!! Exceção não tratada: " + e.ExceptionObject);
            var configuracao = new ConfiguracaoControladores(partes[0], partes[1], partes[2]);
            var bus = new Solribex.Framework.Aplicacao.Messaging.Bus();
            var maquina = new MaquinaSimulada(bus, configuracao) { IntervaloSimulacao = TimeSpan.FromSeconds(1) };
            var posicao = maquina.Posicao;
            var contorno = new GeoPolygon2D(new[]
            {
                new Position2D(posicao.X - 250d, posicao.Y - 250d, posicao.Zone, posicao.SouthernHemisphere),
                new Position2D(posicao.X + 250d, posicao.Y - 250d, posicao.Zone, posicao.SouthernHemisphere),
                new Position2D(posicao.X + 250d, posicao.Y + 250d, posicao.Zone, posicao.SouthernHemisphere),
                new Position2D(posicao.X - 250d, posicao.Y + 250d, posicao.Zone, posicao.SouthernHemisphere),
            });
            maquina.CadastrarTrabalho(new Trabalho(new IdentidadeTrabalho(1), "Talhão 1", contorno));
            var sessao = new SessaoDoDispositivo(new IdentidadeDispositivo(1), new IdentidadeTrabalho(1));
            var container = new ImmutableContainerBuilder(new ContainerBuilder[]
            {
                new FertilCoreContainerBuilder(),
                new TerminalContainerBuilder(bus, maquina, sessao),
            }).Build();

            var navegacao = container.Resolve<NavigationController>();
            var principal = container.Resolve<ModeloApresentacaoPrincipal>();
            var execucao = navegacao.PushAsync(new PresenterBase<ModeloApresentacaoPrincipal, SessaoDoDispositivo, Void>(principal), sessao);
            var tela = new Tela(navegacao, container.Resolve<MessageDialog>(), maquina);
            return tela.Executar(execucao, principal);
        }
    }
}
