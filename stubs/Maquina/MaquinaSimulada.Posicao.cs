// Stand-in for the device: the position sensor simulators of the simulated machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Solribex.Dominio.Aplicacao.Workers;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado.ModuloBasico;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina
{
    public sealed partial class MaquinaSimulada
    {
        private Queue<Position2D> percurso;
        private LoopingTask simulacao;

        /// <summary>Speed of the simulated drive (km/h).</summary>
        public float VelocidadeSimulada { get; set; } = 8f;

        /// <summary>When set, the simulated drive moves on its own at this pace; otherwise only Avancar moves it.</summary>
        public TimeSpan? IntervaloSimulacao { get; set; }

        public string FonteDePosicao { get; private set; }

        /// <summary>Raised after the simulated vehicle moved, with the time that passed.</summary>
        public event EventHandler<TimeSpan> PosicaoAlterada;

        private void RegistrarPosicao()
        {
            bus.RegisterHandler<AlterarSensorPosicaoArquivo, AvisosComponenteSimulado>(m => Task.FromResult(IniciarArquivo(m)));
            bus.RegisterHandler<AlterarSensorPosicaoFligthGear, AvisosComponenteSimulado>(m =>
            {
                if (!IPAddress.TryParse(m.Ip, out _))
                    return Task.FromResult(AvisosComponenteSimulado.ParametroInvalido);
                FonteDePosicao = m.Inicializar ? "FlightGear " + m.Ip : null;
                return Task.FromResult(AvisosComponenteSimulado.Ok);
            });
        }

        private AvisosComponenteSimulado IniciarArquivo(AlterarSensorPosicaoArquivo mensagem)
        {
            if (mensagem.Periodo <= 0 || (!string.IsNullOrEmpty(mensagem.Arquivo) && !File.Exists(mensagem.Arquivo)))
                return AvisosComponenteSimulado.ParametroInvalido;
            lock (trava)
            {
                percurso = string.IsNullOrEmpty(mensagem.Arquivo) ? null : new Queue<Position2D>(File.ReadLines(mensagem.Arquivo)
                    .Select(l => l.Split(';'))
                    .Where(c => c.Length == 2)
                    .Select(c => new Position2D(double.Parse(c[0], CultureInfo.InvariantCulture), double.Parse(c[1], CultureInfo.InvariantCulture), Posicao.Zone, Posicao.SouthernHemisphere)));
                FonteDePosicao = string.IsNullOrEmpty(mensagem.Arquivo) ? "Simulador" : mensagem.Arquivo;
            }

            Velocidade = VelocidadeSimulada;
            simulacao?.Dispose();
            if (IntervaloSimulacao is TimeSpan intervalo)
            {
                simulacao = new LoopingTask(async cancelamento =>
                {
                    while (!cancelamento.IsCancellationRequested)
                    {
                        await Task.Delay(intervalo, cancelamento);
                        Avancar(intervalo);
                    }
                });
                simulacao.Start();
            }

            return AvisosComponenteSimulado.Ok;
        }

        /// <summary>Moves the simulated vehicle for the given time: along the file's positions, or straight north.</summary>
        private void Mover(TimeSpan intervalo)
        {
            if (FonteDePosicao == null || FonteDePosicao.StartsWith("FlightGear", StringComparison.Ordinal))
                return;
            lock (trava)
            {
                if (percurso != null)
                {
                    if (percurso.Count > 0)
                        Posicao = percurso.Dequeue();
                    return;
                }
            }

            double metros = velocidade / 3.6d * intervalo.TotalSeconds;
            Posicao = new Position2D(Posicao.X, Posicao.Y + metros, Posicao.Zone, Posicao.SouthernHemisphere);
        }
    }
}
