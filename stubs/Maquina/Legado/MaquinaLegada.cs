// Stand-in for the older generation of the device's handlers: it keeps the theoretical components and the
// applying and controlling devices registered through the bus, and simulates position sensors on the
// simulated vehicle, reporting its position, heading and speed every time it moves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Embarcado.Componente.Mensagens.ModuloBasico.SensoresPosicao.Eventos;
using Solribex.Maquina.Embarcado.ComponenteTeorico.Mensagens.ModuloBasico.SensoresPosicao;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosAplicando.Eventos;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Eventos;
using Solribex.Maquina.Mensagens.ModuloEmbarcado;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Dados;
using Solribex.Maquina.Mensagens.ModuloEmbarcado.ComponentesTeorico.Eventos;
using Solribex.Mathematics.Model.Dimensions.Angle;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina
{
    public sealed class MaquinaLegada
    {
        private readonly Bus bus;
        private readonly MaquinaSimulada maquina;
        private readonly object trava = new object();
        private readonly Dictionary<IdentidadeComponenteTeorico, ComponenteTeorico> componentes = new Dictionary<IdentidadeComponenteTeorico, ComponenteTeorico>();
        private readonly Dictionary<IdentidadeDispositivoAplicando, DispositivoAplicando> aplicando = new Dictionary<IdentidadeDispositivoAplicando, DispositivoAplicando>();
        private readonly Dictionary<IdentidadeDispositivoControlando, DispositivoControlando> controlando = new Dictionary<IdentidadeDispositivoControlando, DispositivoControlando>();
        private readonly HashSet<IdentidadeComponenteTeorico> simulados = new HashSet<IdentidadeComponenteTeorico>();
        private Position2D posicaoAnterior;
        private Degree rumo;

        public MaquinaLegada(Bus bus, MaquinaSimulada maquina)
        {
            this.bus = bus;
            this.maquina = maquina;
            posicaoAnterior = maquina.Posicao;
            maquina.PosicaoAlterada += AoMover;
            bus.RegisterHandler<ObterComponenteTeorico, Result<ComponenteTeorico, AvisosComponenteTeorico>>(m => Obter(componentes, m.Identidade, AvisosComponenteTeorico.NaoEncontrado));
            bus.RegisterHandler<CadastrarComponenteTeoricoComIdentidade, AvisosComponenteTeorico>(m => Cadastrar(componentes, m.ComponenteTeorico.Identidade, m.ComponenteTeorico, new ComponenteTeoricoCadastrado(m.ComponenteTeorico), AvisosComponenteTeorico.Nenhum));
            bus.RegisterHandler<ObterDispositivoAplicando, Result<DispositivoAplicando, AvisosDispositivoAplicando>>(m => Obter(aplicando, m.Identidade, AvisosDispositivoAplicando.NaoEncontrado));
            bus.RegisterHandler<CadastrarDispositivoAplicando, AvisosDispositivoAplicando>(m => Cadastrar(aplicando, m.DispositivoAplicando.Identidade, m.DispositivoAplicando, new DispositivoAplicandoCadastrado(m.DispositivoAplicando), AvisosDispositivoAplicando.Nenhum));
            bus.RegisterHandler<ObterDispositivoControlando, Result<DispositivoControlando, AvisosDispositivoControlando>>(m => Obter(controlando, m.Identidade, AvisosDispositivoControlando.NaoEncontrado));
            bus.RegisterHandler<CadastrarDispositivoControlando, AvisosDispositivoControlando>(m => Cadastrar(controlando, m.DispositivoControlando.Identidade, m.DispositivoControlando, new DispositivoControlandoCadastrado(m.DispositivoControlando), AvisosDispositivoControlando.Nenhum));
            bus.RegisterHandler<AlterarSimulacaoSensorPosicao, AvisosSensorPosicao>(AlterarSimulacao);
        }

        private Task<Result<TValor, TAvisos>> Obter<TChave, TValor, TAvisos>(Dictionary<TChave, TValor> registros, TChave chave, TAvisos naoEncontrado)
        {
            lock (trava)
                return Task.FromResult(registros.TryGetValue(chave, out TValor valor) ? new Result<TValor, TAvisos>(valor) : new Result<TValor, TAvisos>(naoEncontrado));
        }

        private async Task<TAvisos> Cadastrar<TChave, TValor, TEvento, TAvisos>(Dictionary<TChave, TValor> registros, TChave chave, TValor valor, TEvento cadastrado, TAvisos nenhum)
        {
            lock (trava)
                registros[chave] = valor;
            await bus.Publish(cadastrado);
            return nenhum;
        }

        private async Task<AvisosSensorPosicao> AlterarSimulacao(AlterarSimulacaoSensorPosicao mensagem)
        {
            lock (trava)
            {
                if (!mensagem.Simular)
                {
                    if (!simulados.Remove(mensagem.Identidade))
                        return AvisosSensorPosicao.SensorPosicaoNaoSimulado;
                }
                else if (componentes.TryGetValue(mensagem.Identidade, out ComponenteTeorico componente) && componente.IdentidadeTipoComponente == FabricaIdentidadeTipoComponente.SensorPosicao)
                {
                    simulados.Add(mensagem.Identidade);
                }
                else
                {
                    return AvisosSensorPosicao.SensorPosicaoNaoEncontrado;
                }
            }

            if (mensagem.Simular)
                await bus.Publish(new SensorPosicaoCadastrado(mensagem.Identidade));
            else
                await bus.Publish(new SensorPosicaoDescadastrado(mensagem.Identidade));
            return AvisosSensorPosicao.Nenhum;
        }

        /// <summary>Takes the heading from the last two positions and reports the status of every simulated sensor.</summary>
        private void AoMover(object sender, TimeSpan intervalo)
        {
            Position2D posicao = maquina.Posicao;
            List<IdentidadeComponenteTeorico> sensores;
            lock (trava)
            {
                double leste = posicao.X - posicaoAnterior.X;
                double norte = posicao.Y - posicaoAnterior.Y;
                if (leste != 0d || norte != 0d)
                    rumo = new Degree((Math.Atan2(leste, norte) * 180d / Math.PI + 360d) % 360d);
                posicaoAnterior = posicao;
                sensores = simulados.ToList();
            }

            var status = new StatusSensorPosicao(posicao, rumo, new KilometrePerHour(maquina.Velocidade));
            foreach (var sensor in sensores)
                bus.Publish(new StatusSensorPosicaoAlterado(sensor, status)).Wait();
        }
    }
}
