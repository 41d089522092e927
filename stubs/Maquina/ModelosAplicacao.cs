// Stand-in for the machine framework's controller models: the application's handle on one controller of the device
// (start, stop, status; for the fertiliser also command and parameters, with the indicators and sensors reported).
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Sensores;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.Mensagens.Controladores.Eventos;
using Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle;
using Solribex.Maquina.Controladores.ModeloAplicacao;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;

namespace Solribex.Maquina.Controladores.ModeloAplicacao
{
    /// <summary>The application's handle on one controller of the device: start, stop and status.</summary>
    public abstract class ModeloAplicacaoControlador : INotifyPropertyChanged, IDisposable
    {
        private Controlador controlador;
        private bool aplicando;
        private AvisosControlador ultimoAviso;

        protected ModeloAplicacaoControlador(Bus bus, SessaoDoDispositivo sessaoDoDispositivo, IdentidadeTipoControlador identidadeTipoControlador)
        {
            Bus = bus;
            SessaoDoDispositivo = sessaoDoDispositivo;
            Identidade = new IdentidadeDispositivoControlando(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, identidadeTipoControlador);
            ComandoInicializar = new SynchronizedCommand(Inicializar);
            ComandoFinalizar = new SynchronizedCommand(Finalizar);
            ComandoAlterarStatus = new SynchronizedCommand(AlterarStatus);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected Bus Bus { get; }

        public SessaoDoDispositivo SessaoDoDispositivo { get; }

        public IdentidadeDispositivoControlando Identidade { get; }

        /// <summary>The controller running on the device, or null when it is not started.</summary>
        public Controlador Controlador { get => controlador; private set => Alterar(ref controlador, value); }

        /// <summary>Application started (power on).</summary>
        public bool Aplicando { get => aplicando; private set => Alterar(ref aplicando, value); }

        /// <summary>The device's answer to the last command.</summary>
        public AvisosControlador UltimoAviso { get => ultimoAviso; protected set => Alterar(ref ultimoAviso, value); }

        public ICommand ComandoInicializar { get; }

        public ICommand ComandoFinalizar { get; }

        public ICommand ComandoAlterarStatus { get; }

        private async Task Inicializar()
        {
            var resultado = await Bus.Send(new InicializarControlador(Identidade, SessaoDoDispositivo.IdentidadeTrabalho));
            if (!resultado.TryGetValue(out var iniciado, out var aviso))
            {
                UltimoAviso = aviso;
                return;
            }

            await AoInicializar();
            UltimoAviso = AvisosControlador.Ok;
            Controlador = iniciado;
        }

        /// <summary>Loads what the controller keeps on the device, before it counts as started.</summary>
        protected virtual Task AoInicializar() => Task.CompletedTask;

        private async Task Finalizar()
        {
            UltimoAviso = await Bus.Send(new FinalizarControlador(Identidade));
            if (UltimoAviso == AvisosControlador.Ok)
            {
                Aplicando = false;
                Controlador = null;
            }
        }

        private async Task AlterarStatus()
        {
            UltimoAviso = await Bus.Send(new AlterarStatusControlador(Identidade, !Aplicando));
            if (UltimoAviso == AvisosControlador.Ok)
                Aplicando = !Aplicando;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void Alterar<T>(ref T campo, T valor, [CallerMemberName] string propriedade = null)
        {
            if (Equals(campo, valor))
                return;
            campo = valor;
            OnPropertyChanged(propriedade);
        }

        public virtual void Dispose()
        {
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Fertil
{
    public abstract class ModeloAplicacaoControladorFertil : ModeloAplicacaoControlador
    {
        private readonly IDisposable inscricao;
        private readonly IDisposable inscricaoParametros;
        private float? quantidadeInformada;

        protected ModeloAplicacaoControladorFertil(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, IdentidadeTipoControladorFertil.Fertil)
        {
            Parametros = new ParametroTipoAplicacaoFertil();
            ParametrosEditavel = new ParametroTipoAplicacaoFertil();
            ComandoAtual = new ComandoControladorFertil();
            Indicadores = new IndicadoresFertil();
            Sensores = new SensoresFertil();

            ComandoAlteraParametro = new SynchronizedCommand(AlterarParametro);
            ComandoAlterarComando = new SynchronizedCommand(AlterarComando);

            inscricao = bus.RegisterEventHandler<IndicadoresFertilAlterados>(AoAlterarIndicadores);
            inscricaoParametros = bus.RegisterEventHandler<ParametrosControladorFertilAlterados>(AoAlterarParametros);
            Indicadores.PropertyChanged += AoAlterarIndicadorPelaAplicacao;
        }

        /// <summary>The work in progress, as the device keeps it.</summary>
        public Trabalho TrabalhoSelecionado { get; private set; }

        public ParametroTipoAplicacaoFertil Parametros { get; private set; }

        public ParametroTipoAplicacaoFertil ParametrosEditavel { get; private set; }

        public ComandoControladorFertil ComandoAtual { get; }

        public IndicadoresFertil Indicadores { get; }

        public SensoresFertil Sensores { get; }

        public ICommand ComandoAlteraParametro { get; }

        public ICommand ComandoAlterarComando { get; }

        protected override async Task AoInicializar()
        {
            if ((await Bus.Send(new ObterDispositivoControlandoFertil(Identidade))).TryGetValue(out var dispositivo, out _))
                CarregarParametros(dispositivo.Parametros);

            if ((await Bus.Send(new ObterTrabalho(SessaoDoDispositivo.Identidade.IdentidadeDispositivo, SessaoDoDispositivo.IdentidadeTrabalho))).TryGetValue(out var trabalho, out _))
            {
                TrabalhoSelecionado = trabalho;
                OnPropertyChanged(nameof(TrabalhoSelecionado));
            }

            await Bus.Send(new AlterarComandoControladorFertil(Identidade, ComandoAtual.Clone()));
        }

        private void CarregarParametros(ParametroTipoAplicacaoFertil parametros)
        {
            Parametros = parametros.Clone();
            ParametrosEditavel = parametros.Clone();
            OnPropertyChanged(nameof(Parametros));
            OnPropertyChanged(nameof(ParametrosEditavel));
        }

        /// <summary>The device changed the parameters itself: the model takes them, as at start.</summary>
        private Task AoAlterarParametros(ParametrosControladorFertilAlterados evento, CancellationToken cancellationToken)
        {
            if (evento.Identidade == Identidade)
                CarregarParametros(evento.Parametros);
            return Task.CompletedTask;
        }

        private async Task AlterarParametro()
        {
            UltimoAviso = await Bus.Send(new AlterarParametrosControladorFertil(Identidade, ParametrosEditavel.Clone()));
            if (UltimoAviso == AvisosControlador.Ok)
            {
                Parametros = ParametrosEditavel.Clone();
                OnPropertyChanged(nameof(Parametros));
            }
        }

        private async Task AlterarComando()
        {
            UltimoAviso = await Bus.Send(new AlterarComandoControladorFertil(Identidade, ComandoAtual.Clone()));
        }

        private Task AoAlterarIndicadores(IndicadoresFertilAlterados evento, CancellationToken cancellationToken)
        {
            if (evento.Identidade != Identidade)
                return Task.CompletedTask;
            Indicadores.DoseAplicadaProduto1 = evento.DoseAplicada;
            Indicadores.Velocidade = evento.Velocidade;
            Indicadores.AreaAplicada = evento.Area;
            quantidadeInformada = evento.Quantidade;
            Indicadores.QuantidadeProduto1 = evento.Quantidade;
            Sensores.RotacaoMotorProduto1 = evento.Rotacao;
            Sensores.Aplicando = evento.Aplicando;
            return Task.CompletedTask;
        }

        /// <summary>The operator filled the tank: the device is told the new quantity.</summary>
        private void AoAlterarIndicadorPelaAplicacao(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IndicadoresFertil.QuantidadeProduto1) && Indicadores.QuantidadeProduto1 != quantidadeInformada && Indicadores.QuantidadeProduto1.HasValue && Controlador != null)
                Bus.Send(new AlterarQuantidadeProdutoFertil(Identidade, Indicadores.QuantidadeProduto1.Value)).Wait();
        }

        public override void Dispose()
        {
            inscricao.Dispose();
            inscricaoParametros.Dispose();
        }
    }

    public class ModeloAplicacaoControladorFertilMotorHidraulico : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilMotorHidraulico(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }

    public class ModeloAplicacaoControladorFertilMotorEletrico : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilMotorEletrico(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }

    public class ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }

    public class ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }

    public class ModeloAplicacaoControladorFertilNenhum : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilNenhum(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }

    public class ModeloAplicacaoControladorFertilSimulado : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilSimulado(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }
}
