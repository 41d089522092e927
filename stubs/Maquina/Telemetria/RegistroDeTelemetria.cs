// Stand-in for the machine's telemetry: the device's recorder, which keeps what each controller does while it
// applies (per device, work and application type) and answers the report screens' telemetry queries from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores;
using Solribex.Maquina.Controladores.Mensagens.Controladores.Eventos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposAplicacao.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinua.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasContinuaResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitente.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasIntermitenteResumida.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontual.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida;
using Solribex.Maquina.Mensagens.ModuloOperacao.TelemetriasPontualResumida.Dados;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina
{
    /// <summary>
    /// Records telemetry from the controllers' indicator events: while applying, a point per event and a continuous
    /// record per move between two successive points; an intermittent record per pass (application start to stop).
    /// The summarised kinds are worked out from these records when asked for.
    /// </summary>
    public sealed class RegistroDeTelemetria
    {
        private readonly object trava = new object();
        private readonly Dictionary<(IdentidadeDispositivo Dispositivo, IdentidadeTrabalho Trabalho, IdentidadeTipoAplicacao TipoAplicacao), Registro> registros = new Dictionary<(IdentidadeDispositivo, IdentidadeTrabalho, IdentidadeTipoAplicacao), Registro>();

        public RegistroDeTelemetria(Bus bus)
        {
            bus.RegisterEventHandler<IndicadoresFertilAlterados>((evento, _) =>
            {
                Registrar(evento, DateTime.Now);
                return Task.CompletedTask;
            });
            bus.RegisterEventHandler<ControladorFinalizado>((evento, _) =>
            {
                Encerrar(evento.Identidade, DateTime.Now);
                return Task.CompletedTask;
            });
            Responder<ObterTodasTelemetriasPontualPorTrabalhoPorAplicacao, TelemetriaPontual, AvisosTelemetriaPontual>(
                bus, r => r.Passadas.SelectMany(p => p.Pontuais), AvisosTelemetriaPontual.PaginaInvalida);
            Responder<ObterTodasTelemetriasPontualResumidaPorTrabalhoPorAplicacao, TelemetriaPontualResumida, AvisosTelemetriaPontualResumida>(
                bus, r => r.Passadas.Select(p => ResumirPontuais(p.Pontuais)), AvisosTelemetriaPontualResumida.PaginaInvalida);
            Responder<ObterTodasTelemetriasIntermitentePorTrabalhoPorAplicacao, TelemetriaIntermitente, AvisosTelemetriaIntermitente>(
                bus, r => r.Passadas.Select(p => p.Intermitente), AvisosTelemetriaIntermitente.PaginaInvalida);
            Responder<ObterTodasTelemetriasIntermitenteResumidaPorTrabalhoPorAplicacao, TelemetriaIntermitenteResumida, AvisosTelemetriaIntermitenteResumida>(
                bus, r => r.Passadas.Count == 0 ? Enumerable.Empty<TelemetriaIntermitenteResumida>() : new[] { ResumirIntermitentes(r.Passadas) }, AvisosTelemetriaIntermitenteResumida.PaginaInvalida);
            Responder<ObterTodasTelemetriasContinuaResumidaPorTrabalhoPorAplicacao, TelemetriaContinuaResumida, AvisosTelemetriaContinuaResumida>(
                bus, r => r.Passadas.Where(p => p.Continuas.Count > 0).Select(p => ResumirContinuas(p.Continuas)), AvisosTelemetriaContinuaResumida.PaginaInvalida);
        }

        private void Registrar(IndicadoresFertilAlterados evento, DateTime agora)
        {
            var chave = (evento.Identidade.IdentidadeDispositivo, evento.IdentidadeTrabalho, evento.Identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao);
            lock (trava)
            {
                if (!registros.TryGetValue(chave, out var registro))
                    registros[chave] = registro = new Registro();
                Passada passada = registro.Atual;
                if (evento.Aplicando != true)
                {
                    if (passada != null)
                        Fechar(registro, agora, evento.Posicao);
                    return;
                }

                if (passada == null)
                {
                    registro.Atual = passada = new Passada(new TelemetriaIntermitente(agora, null, evento.Posicao, null));
                    registro.Passadas.Add(passada);
                }
                else
                {
                    RegistrarTrecho(passada, evento, agora);
                }

                passada.Pontuais.Add(new TelemetriaPontual(evento.Posicao, evento.DoseAplicada.GetValueOrDefault(), evento.Velocidade.GetValueOrDefault(), agora));
            }
        }

        /// <summary>The move from the previous applying point to this one, if the vehicle moved.</summary>
        private static void RegistrarTrecho(Passada passada, IndicadoresFertilAlterados evento, DateTime agora)
        {
            TelemetriaPontual anterior = passada.Pontuais[passada.Pontuais.Count - 1];
            if (Distancia(anterior.Posicao, evento.Posicao) > 0d)
                passada.Continuas.Add(new TelemetriaContinua(anterior.Posicao, evento.Posicao, anterior.DataHora, agora, anterior.Dose));
        }

        /// <summary>A stopped controller ends the passes it left open.</summary>
        private void Encerrar(IdentidadeDispositivoControlando identidade, DateTime agora)
        {
            lock (trava)
            {
                foreach (var par in registros)
                {
                    if (par.Key.Dispositivo == identidade.IdentidadeDispositivo && par.Key.TipoAplicacao == identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao && par.Value.Atual != null)
                        Fechar(par.Value, agora, par.Value.Atual.Pontuais[par.Value.Atual.Pontuais.Count - 1].Posicao);
                }
            }
        }

        private static void Fechar(Registro registro, DateTime agora, Position2D posicao)
        {
            registro.Atual.Intermitente = registro.Atual.Intermitente with { Fim = agora, PosicaoFim = posicao };
            registro.Atual = null;
        }

        private void Responder<TMensagem, T, TAvisos>(Bus bus, Func<Registro, IEnumerable<T>> selecionar, TAvisos paginaInvalida)
            where TMensagem : ObterTodasTelemetriasPorTrabalhoPorAplicacao<T, TAvisos>
        {
            bus.RegisterHandler<TMensagem, Result<PaginaResultado<T>, TAvisos>>(mensagem =>
            {
                if (mensagem.Inicio < 0 || mensagem.Quantidade < 0)
                    return Task.FromResult(new Result<PaginaResultado<T>, TAvisos>(paginaInvalida));
                var porAplicacao = mensagem.IdentidadeTrabalhoPorAplicacao;
                List<T> itens;
                lock (trava)
                    itens = registros.TryGetValue((mensagem.IdentidadeDispositivo, porAplicacao.IdentidadeTrabalho, porAplicacao.IdentidadeTipoAplicacao), out var registro) ? selecionar(registro).ToList() : new List<T>();
                if (mensagem.MaisRecentesPrimeiro)
                    itens.Reverse();
                return Task.FromResult(new Result<PaginaResultado<T>, TAvisos>(new PaginaResultado<T>(itens.Skip(mensagem.Inicio).Take(mensagem.Quantidade), itens.Count)));
            });
        }

        private static TelemetriaPontualResumida ResumirPontuais(List<TelemetriaPontual> pontos)
        {
            return new TelemetriaPontualResumida(pontos.Count, pontos.Average(p => p.Dose), pontos.Average(p => p.Velocidade), pontos[0].DataHora, pontos[pontos.Count - 1].DataHora);
        }

        private static TelemetriaIntermitenteResumida ResumirIntermitentes(List<Passada> passadas)
        {
            var intermitentes = passadas.Select(p => p.Intermitente).ToList();
            long aplicando = intermitentes.Where(i => i.Fim.HasValue).Sum(i => (i.Fim.Value - i.Inicio).Ticks);
            return new TelemetriaIntermitenteResumida(intermitentes.Count, TimeSpan.FromTicks(aplicando), intermitentes[0].Inicio, intermitentes[intermitentes.Count - 1].Fim);
        }

        private static TelemetriaContinuaResumida ResumirContinuas(List<TelemetriaContinua> trechos)
        {
            var caminho = new List<Position2D> { trechos[0].Inicio };
            caminho.AddRange(trechos.Select(t => t.Fim));
            double distancia = trechos.Sum(t => Distancia(t.Inicio, t.Fim));
            float dose = (float)(trechos.Sum(t => t.Dose * Distancia(t.Inicio, t.Fim)) / distancia);
            return new TelemetriaContinuaResumida(caminho, trechos[0].DataHoraInicio, trechos[trechos.Count - 1].DataHoraFim, new Metre(distancia), dose);
        }

        private static double Distancia(Position2D a, Position2D b)
        {
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        private sealed class Registro
        {
            public List<Passada> Passadas { get; } = new List<Passada>();

            /// <summary>The pass in progress, or null when not applying.</summary>
            public Passada Atual { get; set; }
        }

        private sealed class Passada
        {
            public Passada(TelemetriaIntermitente intermitente)
            {
                Intermitente = intermitente;
            }

            public TelemetriaIntermitente Intermitente { get; set; }

            public List<TelemetriaPontual> Pontuais { get; } = new List<TelemetriaPontual>();

            public List<TelemetriaContinua> Continuas { get; } = new List<TelemetriaContinua>();
        }
    }
}
