// Stand-in for the device (the machine behind the bus): an in-memory machine that keeps what is stored,
// runs the controllers it is asked to start, computes their indicators from the command, the parameters,
// the implement and the speed, and records the alarms that this activity raises.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;
using Solribex.Framework.Modelo.Consulta;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.Mensagens.Controladores.Eventos;
using Solribex.Maquina.Controladores.Mensagens.Fertil;
using Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Dispositivos.Dados;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Mathematics.Model.Dimensions.Length;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Maquina
{
    public sealed partial class MaquinaSimulada
    {
        private readonly Bus bus;
        private readonly object trava = new object();
        private readonly Dictionary<(IdentidadeDispositivo, Type), ParametrosAplicativo> aplicativos = new Dictionary<(IdentidadeDispositivo, Type), ParametrosAplicativo>();
        private readonly Dictionary<IdentidadeDispositivoControlando, ParametroTipoAplicacaoFertil> parametrosFertil = new Dictionary<IdentidadeDispositivoControlando, ParametroTipoAplicacaoFertil>();
        private readonly Dictionary<IdentidadeDispositivoControlando, EstadoControlador> controladores = new Dictionary<IdentidadeDispositivoControlando, EstadoControlador>();
        private readonly List<Alarme> alarmes = new List<Alarme>();
        private readonly Dictionary<IdentidadeTrabalho, Trabalho> trabalhos = new Dictionary<IdentidadeTrabalho, Trabalho>();
        private float velocidade;
        private Task relatos = Task.CompletedTask;

        public MaquinaSimulada(Bus bus, ConfiguracaoControladores configuracao)
        {
            this.bus = bus;
            Configuracao = configuracao;
            bus.RegisterHandler<ObterConfiguracaoControladores, ConfiguracaoControladores>(m => Task.FromResult(Configuracao));
            RegistrarAplicativo<ParametrosAplicativoFertilizacao>();
            RegistrarAplicativo<Cadastro.DominioCapacidade.Mensagens.ModuloVeiculo.Aplicativos.ParametrosAplicativoVeiculo>();
            bus.RegisterHandler<ObterDispositivoControlandoFertil, Result<DispositivoControlando<ParametroTipoAplicacaoFertil>, AvisosDispositivoControlando>>(m => Task.FromResult(ObterDispositivoControlando(m.Identidade)));
            bus.RegisterHandler<InicializarControlador, Result<Controlador, AvisosControlador>>(m => Task.FromResult(Inicializar(m.Identidade, m.IdentidadeTrabalho)));
            bus.RegisterHandler<FinalizarControlador, AvisosControlador>(Finalizar);
            bus.RegisterHandler<AlterarStatusControlador, AvisosControlador>(m => NoControlador(m.Identidade, e => e.Aplicando = m.Aplicando));
            bus.RegisterHandler<AlterarComandoControladorFertil, AvisosControlador>(m => NoControladorFertil(m.Identidade, e => e.Comando = m.Comando));
            bus.RegisterHandler<AlterarQuantidadeProdutoFertil, AvisosControlador>(m => NoControladorFertil(m.Identidade, e => e.Quantidade = Math.Max(0f, m.Quantidade)));
            bus.RegisterHandler<AlterarParametrosControladorFertil, AvisosControlador>(AlterarParametros);
            bus.RegisterHandler<ComandoFertilPeso, AvisosControlador>(TestePeso);
            bus.RegisterHandler<ComandoFertilRPM, AvisosControlador>(TesteRpm);
            bus.RegisterHandler<ObterTabelaDoseMinimaMaxima, Result<TabelaDoseMinimaMaxima, AvisosControlador>>(m => Task.FromResult(TabelaDose(m)));
            bus.RegisterHandler<ObterTodosAlarmesTipoAplicacao, Result<PaginaResultado<Alarme>, AvisosAlarme>>(m => Task.FromResult(ObterAlarmes(m)));
            RegistrarVeiculo();
            RegistrarPosicao();
            new RegistroDeTelemetria(bus);
            new MaquinaLegada(bus, this);
            bus.RegisterHandler<ObterTrabalho, Result<Trabalho, AvisosTrabalho>>(m =>
            {
                lock (trava)
                    return Task.FromResult(trabalhos.TryGetValue(m.IdentidadeTrabalho, out var trabalho) ? new Result<Trabalho, AvisosTrabalho>(trabalho) : AvisosTrabalho.TrabalhoNaoEncontrado);
            });
            bus.RegisterHandler<AlterarSensorPosicaoPrecisoSerial, AvisosComponenteSimulado>(m => Task.FromResult(string.IsNullOrWhiteSpace(m.Porta) || m.Baudrate == 0 ? AvisosComponenteSimulado.PortaInvalida : AvisosComponenteSimulado.Ok));
        }

        /// <summary>The controllers this machine has.</summary>
        public ConfiguracaoControladores Configuracao { get; }

        /// <summary>The implement's sections.</summary>
        public IReadOnlyList<DispositivoControlandoSecao> Secoes { get; set; } = new[] { new DispositivoControlandoSecao(new Metre(6d)), new DispositivoControlandoSecao(new Metre(6d)) };

        /// <summary>Speed the metering motor reaches with the valve fully open (rpm).</summary>
        public float RpmMaximoMotor { get; set; } = 150f;

        /// <summary>Product in the tank when a controller starts for the first time (kg).</summary>
        public float CapacidadeTanque { get; set; } = 5000f;

        public Position2D Posicao { get; set; } = new Position2D(500000d, 7400000d, 22, true);

        /// <summary>Work speed reported by the position sensor (km/h).</summary>
        public float Velocidade
        {
            get => velocidade;
            set
            {
                velocidade = value;
                AtualizarTodos();
            }
        }

        /// <summary>Lets the given time pass: applying controllers use product and cover area.</summary>
        public void Avancar(TimeSpan intervalo)
        {
            Mover(intervalo);
            PosicaoAlterada?.Invoke(this, intervalo);
            foreach (var estado in Estados())
            {
                var parametros = Parametros(estado.Identidade);
                if (estado.Rotacao > 0f)
                {
                    estado.Quantidade = Math.Max(0f, estado.Quantidade - estado.Rotacao * parametros.CalibracaoProdutoUm.GetValueOrDefault() * (float)intervalo.TotalMinutes);
                    estado.Area += velocidade * Largura() * (float)intervalo.TotalHours / 10f;
                }

                bool nivelBaixo = estado.Quantidade < parametros.NivelAlarmeTanqueProdutoUm.GetValueOrDefault();
                if (nivelBaixo && !estado.AlarmeNivel)
                    RegistrarAlarme("Nível baixo no tanque do produto 1", estado.Quantidade, true);
                estado.AlarmeNivel = nivelBaixo;
                Atualizar(estado);
            }
        }

        /// <summary>Keeps a work (field) on the device.</summary>
        public void CadastrarTrabalho(Trabalho trabalho)
        {
            lock (trava)
                trabalhos[trabalho.Identidade] = trabalho;
        }

        public void RegistrarAlarme(string nome, float valor, bool critico = false)
        {
            var alarme = new Alarme(FabricaIdentidadeTipoAplicacao.Fertil, nome, new CoarseSolribexEpochDateTime(DateTime.Now), Posicao, valor, critico);
            lock (trava)
                alarmes.Add(alarme);
            bus.Publish(alarme).Wait();
        }

        private void RegistrarAplicativo<TParametros>()
            where TParametros : ParametrosAplicativo, new()
        {
            bus.RegisterHandler<ObterOuInicializarDispositivoAplicativo<TParametros>, Result<DispositivoAplicativo<TParametros>, AvisosDispositivoAplicativo>>(m =>
            {
                lock (trava)
                {
                    if (!aplicativos.TryGetValue((m.IdentidadeDispositivo, typeof(TParametros)), out var guardado))
                    {
                        guardado = new TParametros();
                        guardado.Inicializar();
                        aplicativos[(m.IdentidadeDispositivo, typeof(TParametros))] = guardado;
                    }

                    var copia = new DispositivoAplicativo<TParametros>(m.IdentidadeDispositivo, (TParametros)guardado.Clone());
                    return Task.FromResult<Result<DispositivoAplicativo<TParametros>, AvisosDispositivoAplicativo>>(copia);
                }
            });
            bus.RegisterHandler<AlterarDispositivoAplicativo<TParametros>, AvisosDispositivoAplicativo>(m =>
            {
                if (m.DispositivoAplicativo?.Parametros == null)
                    return Task.FromResult(AvisosDispositivoAplicativo.DispositivoAplicativoInvalido);
                lock (trava)
                    aplicativos[(m.IdentidadeDispositivo, typeof(TParametros))] = m.DispositivoAplicativo.Parametros.Clone();
                return Task.FromResult(AvisosDispositivoAplicativo.Nenhum);
            });
        }

        private ParametroTipoAplicacaoFertil Parametros(IdentidadeDispositivoControlando identidade)
        {
            lock (trava)
            {
                if (!parametrosFertil.TryGetValue(identidade, out var parametros))
                    parametrosFertil[identidade] = parametros = ParametroTipoAplicacaoFertil.Padrao();
                return parametros;
            }
        }

        private Result<DispositivoControlando<ParametroTipoAplicacaoFertil>, AvisosDispositivoControlando> ObterDispositivoControlando(IdentidadeDispositivoControlando identidade)
        {
            lock (trava)
                if (!parametrosFertil.ContainsKey(identidade))
                    return AvisosDispositivoControlando.NaoEncontrado;
            return new DispositivoControlando<ParametroTipoAplicacaoFertil>(identidade, Parametros(identidade).Clone(), Secoes);
        }

        private Result<Controlador, AvisosControlador> Inicializar(IdentidadeDispositivoControlando identidade, IdentidadeTrabalho trabalho)
        {
            Parametros(identidade);
            EstadoControlador estado;
            lock (trava)
            {
                if (controladores.ContainsKey(identidade))
                    return AvisosControlador.ControladorJaInicializado;
                estado = identidade.IdentidadeTipoControlador.IdentidadeTipoAplicacao == FabricaIdentidadeTipoAplicacao.Fertil ? new EstadoFertil(identidade, trabalho, CapacidadeTanque) : new EstadoControlador(identidade, trabalho);
                controladores[identidade] = estado;
            }

            Atualizar(estado);
            return new Controlador(identidade, new ConfiguracaoControlador(new SessaoDeTrabalhoControlador(Secoes)));
        }

        /// <summary>Stops the controller; the device reports it stopped after it has answered.</summary>
        private Task<AvisosControlador> Finalizar(FinalizarControlador mensagem)
        {
            lock (trava)
            {
                if (!controladores.Remove(mensagem.Identidade))
                    return Task.FromResult(AvisosControlador.ControladorNaoInicializado);
                relatos = relatos.ContinueWith(_ => bus.Publish(new ControladorFinalizado(mensagem.Identidade))).Unwrap();
            }

            return Task.FromResult(AvisosControlador.Ok);
        }

        private Task<AvisosControlador> NoControladorFertil(IdentidadeDispositivoControlando identidade, Action<EstadoFertil> alterar)
            => NoControlador(identidade, e => alterar((EstadoFertil)e), e => e is EstadoFertil);

        private Task<AvisosControlador> NoControlador(IdentidadeDispositivoControlando identidade, Action<EstadoControlador> alterar, Func<EstadoControlador, bool> aceita = null)
        {
            EstadoControlador estado;
            lock (trava)
                controladores.TryGetValue(identidade, out estado);
            if (estado == null)
                return Task.FromResult(AvisosControlador.ControladorNaoInicializado);
            if (aceita != null && !aceita(estado))
                return Task.FromResult(AvisosControlador.ParametroInvalido);
            alterar(estado);
            Atualizar(estado);
            return Task.FromResult(AvisosControlador.Ok);
        }

        private Task<AvisosControlador> AlterarParametros(AlterarParametrosControladorFertil mensagem)
        {
            var novos = mensagem.Parametros;
            if (novos.CalibracaoProdutoUm is <= 0f || novos.RpmLimiteMaximoP1 is <= 0f || novos.Dose1 < 0f || novos.Dose2 < 0f || novos.Dose3 < 0f)
                return Task.FromResult(AvisosControlador.ParametroInvalido);
            lock (trava)
                parametrosFertil[mensagem.Identidade] = novos.Clone();
            AtualizarTodos();
            return Task.FromResult(AvisosControlador.Ok);
        }

        private Task<AvisosControlador> TestePeso(ComandoFertilPeso mensagem)
        {
            if (mensagem.Rpm <= 0f || mensagem.Voltas <= 0)
                return Task.FromResult(AvisosControlador.ParametroInvalido);
            var calibracao = Parametros(mensagem.Identidade).CalibracaoProdutoUm.GetValueOrDefault();
            return NoControladorFertil(mensagem.Identidade, e => e.Quantidade = Math.Max(0f, e.Quantidade - mensagem.Voltas * calibracao));
        }

        private async Task<AvisosControlador> TesteRpm(ComandoFertilRPM mensagem)
        {
            if (mensagem.Rpm <= 0f)
                return AvisosControlador.ParametroInvalido;
            var aviso = await NoControladorFertil(mensagem.Identidade, e => Parametros(mensagem.Identidade).RpmLimiteMaximoP1 = Math.Min(mensagem.Rpm, RpmMaximoMotor));
            if (aviso == AvisosControlador.Ok)
                await bus.Publish(new ParametrosControladorFertilAlterados(mensagem.Identidade, Parametros(mensagem.Identidade).Clone()));
            return aviso;
        }

        private Result<TabelaDoseMinimaMaxima, AvisosControlador> TabelaDose(ObterTabelaDoseMinimaMaxima mensagem)
        {
            lock (trava)
                if (!controladores.ContainsKey(mensagem.Identidade))
                    return AvisosControlador.ControladorNaoInicializado;
            if (mensagem.Velocidade.Value <= 0f)
                return AvisosControlador.VelocidadeInvalida;
            var parametros = Parametros(mensagem.Identidade);
            float porRotacao = parametros.CalibracaoProdutoUm.GetValueOrDefault() * 600f / (mensagem.Velocidade.Value * Largura());
            return new TabelaDoseMinimaMaxima(mensagem.Velocidade, parametros.RpmLimiteMinimoP1.GetValueOrDefault() * porRotacao, RpmMaximo(parametros) * porRotacao);
        }

        private Result<PaginaResultado<Alarme>, AvisosAlarme> ObterAlarmes(ObterTodosAlarmesTipoAplicacao mensagem)
        {
            if (mensagem.Inicio < 0 || mensagem.Quantidade < 0)
                return AvisosAlarme.PaginaInvalida;
            lock (trava)
            {
                var doTipo = alarmes.Where(a => a.IdentidadeTipoAplicacao == mensagem.IdentidadeTipoAplicacao).ToList();
                return new PaginaResultado<Alarme>(doTipo.Skip(mensagem.Inicio).Take(mensagem.Quantidade), doTipo.Count);
            }
        }

        private float Largura() => (float)Secoes.Sum(s => s.Largura.Value);

        private float RpmMaximo(ParametroTipoAplicacaoFertil parametros) => Math.Min(parametros.RpmLimiteMaximoP1 ?? RpmMaximoMotor, RpmMaximoMotor);

        private List<EstadoFertil> Estados()
        {
            lock (trava)
                return controladores.Values.OfType<EstadoFertil>().ToList();
        }

        private void AtualizarTodos()
        {
            foreach (var estado in Estados())
                Atualizar(estado);
        }

        /// <summary>Works out the motor speed and the dose applied, and reports them.</summary>
        private void Atualizar(EstadoControlador controlador)
        {
            if (controlador is not EstadoFertil estado)
                return;
            var parametros = Parametros(estado.Identidade);
            float calibracao = parametros.CalibracaoProdutoUm.GetValueOrDefault();
            float largura = Largura();
            float rotacao = 0f;
            float dose = 0f;
            bool acimaDoLimite = false;
            if (estado.Aplicando && velocidade > 0f && largura > 0f && calibracao > 0f && estado.Quantidade > 0f && estado.Comando.DoseProduto1 > 0f)
            {
                float necessaria = estado.Comando.DoseProduto1 * velocidade * largura / 600f / calibracao;
                acimaDoLimite = necessaria > RpmMaximo(parametros);
                rotacao = Math.Clamp(necessaria, parametros.RpmLimiteMinimoP1.GetValueOrDefault(), RpmMaximo(parametros));
                dose = rotacao * calibracao * 600f / (velocidade * largura);
            }

            if (acimaDoLimite && !estado.AlarmeDose)
                RegistrarAlarme("Dose acima da capacidade do motor do produto 1", estado.Comando.DoseProduto1);
            estado.AlarmeDose = acimaDoLimite;
            estado.Rotacao = rotacao;
            bus.Publish(new IndicadoresFertilAlterados(estado.Identidade, estado.Trabalho, Posicao, dose, velocidade, estado.Area, estado.Quantidade, rotacao, estado.Aplicando)).Wait();
        }

        private class EstadoControlador
        {
            public EstadoControlador(IdentidadeDispositivoControlando identidade, IdentidadeTrabalho trabalho)
            {
                Identidade = identidade;
                Trabalho = trabalho;
            }

            public IdentidadeDispositivoControlando Identidade { get; }

            public IdentidadeTrabalho Trabalho { get; }

            public bool Aplicando { get; set; }
        }

        private sealed class EstadoFertil : EstadoControlador
        {
            public EstadoFertil(IdentidadeDispositivoControlando identidade, IdentidadeTrabalho trabalho, float quantidade)
                : base(identidade, trabalho)
            {
                Quantidade = quantidade;
            }

            public ComandoControladorFertil Comando { get; set; } = new ComandoControladorFertil();

            public float Quantidade { get; set; }

            public float Area { get; set; }

            public float Rotacao { get; set; }

            public bool AlarmeNivel { get; set; }

            public bool AlarmeDose { get; set; }
        }
    }
}
