/*
 * Lets the user choose antenna type, serial port and baud rate for the precise position sensor,
 * and applies the choice by restarting the controller. On start, the port list is filled through
 * the synchronization context, and the stored device record is loaded into the three selections,
 * with defaults for missing values. Confirm first sends a serial message with the old parameters
 * and saves the new ones. It then runs ComandoFinalizar and polls until Controlador is null. Next
 * it sends the new parameters, runs ComandoInicializar and polls until Controlador is set, then
 * pops the page. The loaded DispositivoAplicativo links loading to applying.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Infraestrutura.Native;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloBasico.SensoresPosicao.Dados;
using Solribex.Maquina.Mensagens;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.ModuloSimulado;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfigurarAntenaViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SerialPortFactory serialPortFactory;
        /// <summary>
        /// The port list is posted to this context, so the bound ObservableCollection is changed
        /// there rather than on the thread that queried the ports.
        /// </summary>
        private readonly SynchronizationContext synchronizatonContext;
        private TipoSensorPosicao tipoAntenaSelecionado;
        private string parametroNomeDaPortaSerial;
        private uint baundrateSelecionado;
        private ObservableCollection<string> portasSeriaisDetectadas = new ObservableCollection<string>();
        /// <summary>
        /// Loaded in InicializarDadosConfiguracaoGps. It stays null when that lookup fails, and
        /// TaskAlterarSensorPreciso then returns without doing anything.
        /// </summary>
        private DispositivoAplicativo<ParametrosAplicativoFertilizacao> dispositivoAplicativo;

        public ConfigurarAntenaViewModel(
            SerialPortFactory serialPortFactory,
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizatonContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertilMotorHidraulico modeloAplicacaoControladorFertilMotorHidraulico) : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(() => this.TaskBtnConfirmarAsync(), SynchronizationBehavior.PropagateDispatcher, true);
            this.comandoBtnVoltar = new SynchronizedCommand(() => this.TaskBtnVoltarAsync(), SynchronizationBehavior.PropagateDispatcher, true);

            this.serialPortFactory = serialPortFactory;
            this.synchronizatonContext = synchronizatonContext;
            this.ModeloAplicacaoControladorFertilMotorHidraulico = modeloAplicacaoControladorFertilMotorHidraulico;

            // Eleven antenna types are offered. The stored or default type is assigned to
            // TipoAntenaSelecionado without checking it against this list.
            this.ListaTipoSimulacao = new List<TipoSensorPosicao>
            {
                    TipoSensorPosicao.AntenaP2B,
                    TipoSensorPosicao.AntenaP3A,
                    TipoSensorPosicao.AntenaP3B,
                    TipoSensorPosicao.AntenaP4P5AC,
                    TipoSensorPosicao.AntenaP4P5B,
                    TipoSensorPosicao.AntenaP6DAC,
                    TipoSensorPosicao.AntenaP6DB,
                    TipoSensorPosicao.AntenaP6ENBC,
                    TipoSensorPosicao.AntenaP6ENBD,
                    TipoSensorPosicao.AntenaP6FP1P2, 
                    TipoSensorPosicao.AntenaP7
            };

            // Offered baud rates. As with the antenna list, BaundrateSelecionado is not checked
            // against these values.
            this.ListaBaudratePadrao = new List<uint>
            {
                    9600,
                    14400,
                    19200,
                    38400,
                    57600,
                    115200,
                    230400,
            };
        }

        public ModeloAplicacaoControladorFertilMotorHidraulico ModeloAplicacaoControladorFertilMotorHidraulico { get; }

        public Type TipoSimulacaoType => typeof(TipoSensorPosicao);

        public IReadOnlyCollection<TipoSensorPosicao> ListaTipoSimulacao { get; }

        public TipoSensorPosicao TipoAntenaSelecionado
        {
            get => this.tipoAntenaSelecionado;
            set
            {
                if (this.tipoAntenaSelecionado == value) return;
                this.tipoAntenaSelecionado = value;
                OnPropertyChanged(nameof(TipoAntenaSelecionado));
            }
        }

        public string ParametroNomeDaPortaSerial
        {
            get => this.parametroNomeDaPortaSerial;
            set
            {
                // The comparison is ordinal, so a name that differs only in letter case counts as
                // a change and raises a notification.
                if (string.Equals(this.parametroNomeDaPortaSerial, value, StringComparison.Ordinal)) return;
                this.parametroNomeDaPortaSerial = value;
                OnPropertyChanged(nameof(ParametroNomeDaPortaSerial));
            }
        }

        public uint BaundrateSelecionado
        {
            get => this.baundrateSelecionado;
            set
            {
                if (this.baundrateSelecionado == value) return;
                this.baundrateSelecionado = value;
                OnPropertyChanged(nameof(BaundrateSelecionado));
            }
        }

        public IReadOnlyCollection<uint> ListaBaudratePadrao { get; }

        public ObservableCollection<string> PortasSeriaisDetectadas
        {
            get => this.portasSeriaisDetectadas;
            private set
            {
                if (Equals(PortasSeriaisDetectadas, value)) return;

                this.portasSeriaisDetectadas = value;
                OnPropertyChanged(nameof(PortasSeriaisDetectadas));
            }
        }

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;

        public ICommand BtnVoltar => this.comandoBtnVoltar;

        private DispositivoAplicativo<ParametrosAplicativoFertilizacao> DispositivoAplicativo
        {
            get => this.dispositivoAplicativo;
            set
            {
                if (DispositivoAplicativo == value) return;
                this.dispositivoAplicativo = value;
                OnPropertyChanged(nameof(DispositivoAplicativo));
            }
        }

        protected override Task OnRunFinishing() { return Task.CompletedTask; }

        protected override async Task OnRunStarting(Void input)
        {
            // Ports are only searched while the list is empty, so running this same instance again
            // keeps the list from the first search.
            if (this.PortasSeriaisDetectadas.Count == 0)
                this.BuscarPortaSeriais();

            // BuscarPortaSeriais only posts its work, so this load can start before the port list
            // has been filled.
            await InicializarDadosConfiguracaoGps();
        }

        private async Task TaskBtnVoltarAsync()
        {
            await this.NavigationController.PopAsync(this);
        }

        /// <summary>
        /// The page pops once the sensor change finishes. This includes when the change was skipped
        /// or reported an error in a dialog.
        /// </summary>
        private async Task TaskBtnConfirmarAsync()
        {
            await TaskAlterarSensorPreciso();
            await this.NavigationController.PopAsync(this);
        }

        private void BuscarPortaSeriais()
        {
            var portasEncontradas = new List<string>();
            // Port names are copied into a new list on the calling thread and handed to Post as
            // its state object.
            portasEncontradas.AddRange(this.serialPortFactory.GetPortNames());

            // The lambda is async and Post does not wait for it, so any dialog and fallback
            // entries appear later, on the context.
            this.synchronizatonContext.Post(async estado =>
            {
                PortasSeriaisDetectadas.Clear();

                var listaDeNomePortasSeriais = (List<string>) estado;
                foreach (var nomeDaPorta in listaDeNomePortasSeriais)
                {
                    PortasSeriaisDetectadas.Add(nomeDaPorta);
                }

                // When no port is found, the user is told, and five fixed names are added so the
                // selector still has entries.
                if (PortasSeriaisDetectadas.Count == 0)
                {
                    await MessageDialog.ShowAsync("Nenhum porta encontrada, exibindo as portas seriais padrao");

                    PortasSeriaisDetectadas.Add("/dev/cu.usbserial-14410");
                    PortasSeriaisDetectadas.Add("COM1");
                    PortasSeriaisDetectadas.Add("COM2");
                    PortasSeriaisDetectadas.Add("/dev/ttyHSL0");
                    PortasSeriaisDetectadas.Add("/dev/ttyHSL1");
                }
            }, portasEncontradas);
        }

        private async Task InicializarDadosConfiguracaoGps()
        {
            Result<DispositivoAplicativo<ParametrosAplicativoFertilizacao>,
                AvisosDispositivoAplicativo> consultaDispAplicativo = await RepositorioDispositivoAplicativoFertilizacao.ObterOuInicializar(
                    this.Bus,
                    this.ModeloAplicacaoControladorFertilMotorHidraulico.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                    this.ModeloAplicacaoControladorFertilMotorHidraulico.SessaoDoDispositivo.Identidade.IdentidadeDispositivo);

            // On failure the warning is discarded, DispositivoAplicativo stays null and the
            // selections keep their previous values.
            if (consultaDispAplicativo.TryGetValue(out var dispAplicativo, out _))
            {
                this.DispositivoAplicativo = dispAplicativo;
                // Each stored parameter is nullable, and a missing one falls back to a fixed
                // default. For example, a null Baudrate selects 115200.
                this.ParametroNomeDaPortaSerial= dispAplicativo.Parametros.Porta ?? "/dev/cu.usbserial-1410";
                this.TipoAntenaSelecionado = dispAplicativo.Parametros.TipoAntena ?? TipoSensorPosicao.AntenaP4P5AC;
                this.BaundrateSelecionado = dispAplicativo.Parametros.Baudrate ?? 115200;
            }
        }

        private async Task TaskAlterarSensorPreciso()
        {
            // Without a controller or a loaded record, this returns at once, and confirm then just
            // pops the page.
            if (this.ModeloAplicacaoControladorFertilMotorHidraulico.Controlador == null ||
                this.DispositivoAplicativo == null)
                return;

            // The first message carries the parameters stored before this edit, with false as its
            // second argument. A null Baudrate or TipoAntena is sent as its type's default, for
            // example 0 for the baud rate.
            AvisosComponenteSimulado avisoFinalizar = await this.Bus.Send(
                new AlterarSensorPosicaoPrecisoSerial(
                    this.ModeloAplicacaoControladorFertilMotorHidraulico.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                    false,
                    this.DispositivoAplicativo.Parametros.Porta,
                    this.DispositivoAplicativo.Parametros.Baudrate.GetValueOrDefault(),
                    true,
                    this.DispositivoAplicativo.Parametros.TipoAntena.GetValueOrDefault()));

            // A failure here only shows a dialog, and every step below still runs.
            if (avisoFinalizar != AvisosComponenteSimulado.Sucesso)
                await this.MessageDialog.ShowAsync(avisoFinalizar.ToString(), "Erro ao Finalizar a porta Serial");

            // The new selections are written into the record and persisted before the controller
            // is restarted. The result of Alterar is not inspected.
            this.DispositivoAplicativo.Parametros.Porta = this.ParametroNomeDaPortaSerial;
            this.DispositivoAplicativo.Parametros.Baudrate = this.BaundrateSelecionado;
            this.DispositivoAplicativo.Parametros.TipoAntena = this.TipoAntenaSelecionado;

            await RepositorioDispositivoAplicativoFertilizacao.Alterar(
                    this.Bus,
                    this.ModeloAplicacaoControladorFertilMotorHidraulico.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                    this.DispositivoAplicativo);

            // Execute receives null as its parameter. Completion is detected by polling
            // Controlador below rather than through the command.
            this.ModeloAplicacaoControladorFertilMotorHidraulico.ComandoFinalizar.Execute(null);


            // A thread-pool task checks every 100 ms and ends only once Controlador is null, with
            // no time limit. Awaiting StartNew waits for that loop. The task it returns is
            // Task.CompletedTask, so the following Wait returns at once.
            var waitFinalizar = await Task.Factory.StartNew(() =>
            {
                while (this.ModeloAplicacaoControladorFertilMotorHidraulico.Controlador != null)
                {
                    Task.Delay(100).Wait();
                }

                return Task.CompletedTask;
            });
            waitFinalizar.Wait();

            // The second message has true as its second argument and carries the newly selected
            // port, baud rate and antenna, the values just persisted.
            AvisosComponenteSimulado avisoInicializar = await this.Bus.Send(
                new AlterarSensorPosicaoPrecisoSerial(
                    this.ModeloAplicacaoControladorFertilMotorHidraulico.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                    true,
                    this.ParametroNomeDaPortaSerial,
                    this.BaundrateSelecionado,
                    true,
                    this.TipoAntenaSelecionado));

            // As before, a failure only shows a dialog, and ComandoInicializar still runs.
            if (avisoInicializar != AvisosComponenteSimulado.Sucesso)
                await this.MessageDialog.ShowAsync(avisoInicializar.ToString(), "Erro ao Inicializar a porta Serial");

            this.ModeloAplicacaoControladorFertilMotorHidraulico.ComandoInicializar.Execute(null);

            // This mirrors the earlier wait: it polls every 100 ms until Controlador is non-null
            // again, with no time limit.
            var waitInicializar = await Task.Factory.StartNew(() =>
            {
                while (this.ModeloAplicacaoControladorFertilMotorHidraulico.Controlador == null)
                {
                    Task.Delay(100).Wait();
                }

                return Task.CompletedTask;
            });
            waitInicializar.Wait();
        }
    }
}
