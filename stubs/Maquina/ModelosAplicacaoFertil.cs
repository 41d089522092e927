// Stand-in for the machine framework's fertiliser controller models: the application's handle on one controller
// of the device (start, stop, status, command, parameters) with the indicators and sensors the device reports.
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
using Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Fertil
{
    public abstract class ModeloAplicacaoControladorFertil : INotifyPropertyChanged, IDisposable
    {
        private readonly Bus bus;
        private readonly IDisposable inscricao;
        private Controlador controlador;
        private bool aplicando;
        private AvisosControlador ultimoAviso;
        private float? quantidadeInformada;

        protected ModeloAplicacaoControladorFertil(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
        {
            this.bus = bus;
            SessaoDoDispositivo = sessaoDoDispositivo;
            Identidade = new IdentidadeDispositivoControlando(sessaoDoDispositivo.Identidade.IdentidadeDispositivo, IdentidadeTipoControladorFertil.Fertil);
            Parametros = new ParametroTipoAplicacaoFertil();
            ParametrosEditavel = new ParametroTipoAplicacaoFertil();
            ComandoAtual = new ComandoControladorFertil();
            Indicadores = new IndicadoresFertil();
            Sensores = new SensoresFertil();

            ComandoInicializar = new SynchronizedCommand(Inicializar);
            ComandoFinalizar = new SynchronizedCommand(Finalizar);
            ComandoAlteraParametro = new SynchronizedCommand(AlterarParametro);
            ComandoAlterarComando = new SynchronizedCommand(AlterarComando);
            ComandoAlterarStatus = new SynchronizedCommand(AlterarStatus);

            inscricao = bus.RegisterEventHandler<IndicadoresFertilAlterados>(AoAlterarIndicadores);
            Indicadores.PropertyChanged += AoAlterarIndicadorPelaAplicacao;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SessaoDoDispositivo SessaoDoDispositivo { get; }

        public IdentidadeDispositivoControlando Identidade { get; }

        /// <summary>The controller running on the device, or null when it is not started.</summary>
        public Controlador Controlador { get => controlador; private set => Alterar(ref controlador, value); }

        /// <summary>Application started (power on).</summary>
        public bool Aplicando { get => aplicando; private set => Alterar(ref aplicando, value); }

        /// <summary>The device's answer to the last command.</summary>
        public AvisosControlador UltimoAviso { get => ultimoAviso; private set => Alterar(ref ultimoAviso, value); }

        public ParametroTipoAplicacaoFertil Parametros { get; private set; }

        public ParametroTipoAplicacaoFertil ParametrosEditavel { get; private set; }

        public ComandoControladorFertil ComandoAtual { get; }

        public IndicadoresFertil Indicadores { get; }

        public SensoresFertil Sensores { get; }

        public ICommand ComandoInicializar { get; }

        public ICommand ComandoFinalizar { get; }

        public ICommand ComandoAlteraParametro { get; }

        public ICommand ComandoAlterarComando { get; }

        public ICommand ComandoAlterarStatus { get; }

        private async Task Inicializar()
        {
            var resultado = await bus.Send(new InicializarControlador(Identidade));
            if (!resultado.TryGetValue(out var iniciado, out var aviso))
            {
                UltimoAviso = aviso;
                return;
            }

            if ((await bus.Send(new ObterDispositivoControlandoFertil(Identidade))).TryGetValue(out var dispositivo, out _))
            {
                Parametros = dispositivo.Parametros.Clone();
                ParametrosEditavel = dispositivo.Parametros.Clone();
                OnPropertyChanged(nameof(Parametros));
                OnPropertyChanged(nameof(ParametrosEditavel));
            }

            UltimoAviso = AvisosControlador.Ok;
            Controlador = iniciado;
            await bus.Send(new AlterarComandoControladorFertil(Identidade, ComandoAtual.Clone()));
        }

        private async Task Finalizar()
        {
            UltimoAviso = await bus.Send(new FinalizarControlador(Identidade));
            if (UltimoAviso == AvisosControlador.Ok)
            {
                Aplicando = false;
                Controlador = null;
            }
        }

        private async Task AlterarParametro()
        {
            UltimoAviso = await bus.Send(new AlterarParametrosControladorFertil(Identidade, ParametrosEditavel.Clone()));
            if (UltimoAviso == AvisosControlador.Ok)
            {
                Parametros = ParametrosEditavel.Clone();
                OnPropertyChanged(nameof(Parametros));
            }
        }

        private async Task AlterarComando()
        {
            UltimoAviso = await bus.Send(new AlterarComandoControladorFertil(Identidade, ComandoAtual.Clone()));
        }

        private async Task AlterarStatus()
        {
            UltimoAviso = await bus.Send(new AlterarStatusControlador(Identidade, !Aplicando));
            if (UltimoAviso == AvisosControlador.Ok)
                Aplicando = !Aplicando;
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
                bus.Send(new AlterarQuantidadeProdutoFertil(Identidade, Indicadores.QuantidadeProduto1.Value)).Wait();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void Alterar<T>(ref T campo, T valor, [CallerMemberName] string propriedade = null)
        {
            if (Equals(campo, valor))
                return;
            campo = valor;
            OnPropertyChanged(propriedade);
        }

        public void Dispose() => inscricao.Dispose();
    }

    public class ModeloAplicacaoControladorFertilMotorHidraulico : ModeloAplicacaoControladorFertil
    {
        public ModeloAplicacaoControladorFertilMotorHidraulico(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo)
        {
        }
    }
}
