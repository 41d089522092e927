/*
 * Drives the root screen of the app: it tracks which of three top-level screens is shown, relays
 * clock and tractor readings into bindable properties, and opens pop-up presenters from its
 * buttons. Each button is a SynchronizedCommand built in the constructor and bound through an
 * ICommand property; the private Task methods hold the behaviour. OnRunStarting must run first: it
 * stores the session, starts the clock and tractor services, subscribes to their events and
 * selects the operation screen. Pop-up handlers mark their button Pressionado, await
 * NavigationController.RunAsync and then reset it to Normal. Dispose stops both services and
 * disposes every command before the base class cleans up.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ControladorDoFertil;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Workers;
using Solribex.Aplicacao.Login.Aplicacao.Login;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Validation;
using Solribex.Maquina.Embarcado.Componente.Mensagens;
using Solribex.Maquina.Embarcado.ComponenteTeorico.Mensagens;
using Solribex.Maquina.Mensagens;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel
{
	/// <summary>
	/// Presentation model whose run input is a tuple of the user session and a flag that picks what
	/// the exit button does; it produces no result value, so finishing passes Void.Value.
	/// </summary>
	public class RootViewModel : ModeloApresentacao<(Solribex.Aplicacao.Login.Aplicacao.Login.SessaoUsuario SessaoUsuario, bool FecharAppBtnSair), Void>
	{
		/// <summary>
		/// Clock service; it is started in OnRunStarting and stopped in Dispose, and its
		/// DataAtualizada event feeds DataAtual.
		/// </summary>
		private readonly ServicoRelogio servicoRelogio;
		/// <summary>
		/// Tractor service; it is started in OnRunStarting and stopped in Dispose, and its speed,
		/// area and productivity events feed the averaged properties below.
		/// </summary>
		private readonly ServicoTrator servicoTrator;

		private readonly SynchronizedCommand comandoBtnConfirmar;
		private readonly SynchronizedCommand comandoBtnVoltar;

		private readonly SynchronizedCommand comandoNavegarOperacao;
		private readonly SynchronizedCommand comandoNavegarConfiguracao;
		private readonly SynchronizedCommand comandoNavegarNavegacao;

		private readonly SynchronizedCommand comandoBtnOperacaoPower;
		private readonly SynchronizedCommand comandoBtnConfiguracaoPower;
		private readonly SynchronizedCommand comandoBtnPopUpConfiguracaoSistema;
		private readonly SynchronizedCommand comandoBtnPopUpGps;
		private readonly SynchronizedCommand comandoBtnDoseTeorica;
		private readonly SynchronizedCommand comandoBtnTesteCalibracao;
		private readonly SynchronizedCommand comandoBtnTesteRpmMaximo;
		private readonly SynchronizedCommand comandoBtnAvaliarCalibracao;
		private readonly SynchronizedCommand comandoBtnTanqueDoProduto;
		private readonly SynchronizedCommand comandoBtnControlador;
		private readonly SynchronizedCommand comandoBtnMotores;
		private readonly SynchronizedCommand comandoBtnCorte;
		private readonly SynchronizedCommand comandoBtnDisco;
		private readonly SynchronizedCommand comandoBtnProduto;
		private readonly SynchronizedCommand comandoBtnTanqueOperacao;
		private readonly SynchronizedCommand comandoBtnSair;

		private readonly SynchronizedCommand comandoGuideZoom;
		private readonly SynchronizedCommand comandoGuidePerspectiva;
		private readonly SynchronizedCommand comandoGuideModoNavegacao;

		/// <summary>
		/// Copied from the run input; when true, a confirmed exit ends the process instead of
		/// finishing this model's run.
		/// </summary>
		private bool fecharAppBtnSair;

		/// <summary>
		/// Backing fields for the bindable properties; each setter raises PropertyChanged only when
		/// the stored value really changes.
		/// </summary>
		private float tankCurrent;
		private TipoControlador controladorOldTmpConfAtual;
		private EnumTelaRoot telaSelecionada;
		private string titulo;
		private bool aplicacaoLigada;
		private int guideZoom;
		private byte guiderPerspectiva;
		private byte guideModoNavegacao;
		private DateTime dataAtual;
		private double velocidadeAtual;
		private double areaAtual;
		private double produtividadeAtual;
		/// <summary>
		/// Visual state of each pop-up button; a handler sets its field to Pressionado while its
		/// pop-up is open and back to Normal once the pop-up's run completes.
		/// </summary>
		private EstadosDoBotao configuracaoEstadoBtnSistema;
		private EstadosDoBotao configuracaoEstadoBtnGps;
		private EstadosDoBotao configuracaoEstadoBtnDoseTeorica;
		private EstadosDoBotao operacaoEstadoBtnDoseTeorica;
		private EstadosDoBotao configuracaoEstadoBtnTesteCalibracao;
		private EstadosDoBotao configuracaoEstadoBtnTesteRpmMaximo;
		private EstadosDoBotao configuracaoEstadoBtnAvaliarCalibracao;
		private EstadosDoBotao configuracaoEstadoBtnTanqueProduto;
		private EstadosDoBotao configuracaoEstadoBtnControlador;
		private EstadosDoBotao configuracaoEstadoBtnMotor1;
		private EstadosDoBotao configuracaoEstadoBtnMotor2;
		private EstadosDoBotao configuracaoEstadoBtnCorte;
		private EstadosDoBotao configuracaoEstadoBtnDisco;
		private EstadosDoBotao configuracaoEstadoBtnProduto1;
		private EstadosDoBotao operacaoEstadoBtnTanque;

		public RootViewModel(Solribex.Domain.Application.Messaging.Bus bus,
			NavigationController navigationController,
			MessageDialog messageDialog,
			PresenterBase<DoseTeoricaViewModel, Void, Void> doseTeorica,
			PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> configurarTanqueProduto,
			PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> testeDeCalibracaoSecao,
			PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> testeDeRpmMaximoSecao,
			PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void> avaliarCalibracaoSecao,
			PresenterBase<GpsPopUpViewModel, Void, Void> gpsPopUp,
			PresenterBase<SistemaPopUpViewModel, Void, Void> sistemaPopUp,
			PresenterBase<ControladorRootPopUpViewModel, Void, Void> controladorRootPopUp,
			PresenterBase<MotorRootPopUpViewModel, Void, Void> motorRootPopUp,
			PresenterBase<RootDiscoPopUpViewModel, Void, Void> rootDiscoPopUp,
			PresenterBase<RootCortePopUpViewModel, Void, Void> rootCortePopUp,
			PresenterBase<RootProdutoPopUpViewModel, Void, Void> rootProdutoPopUp,
			PresenterBase<TanqueRootOperacaoPopUpViewModel, Void, Void> tanqueRootOperacaoPopUp,
			PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> motorConfiguracaoAvancadaPopUp,
			ServicoRelogio servicoRelogio,
			ServicoTrator servicoTrator,
			ControladorDoFertilViewModel controladorDoFertilViewModel):

		base(bus,messageDialog,navigationController)
		{
			// Every command wraps one private Task method; the Btn and Guide properties hand these
			// same instances to the view, and Dispose releases each of them.
			this.comandoBtnConfirmar =
				new SynchronizedCommand(this.TaskBtnConfirmar, SynchronizationBehavior.Propagate);
			this.comandoBtnVoltar =
				new SynchronizedCommand(this.TaskBtnVoltar, SynchronizationBehavior.Propagate);

			this.comandoNavegarOperacao = 
				new SynchronizedCommand(this.TaskNavegarOperacao, SynchronizationBehavior.Propagate);
			this.comandoNavegarConfiguracao = 
				new SynchronizedCommand(this.TaskNavegarConfiguracao, SynchronizationBehavior.Propagate);
			this.comandoNavegarNavegacao = 
				new SynchronizedCommand(this.TaskNavegarNavegacao, SynchronizationBehavior.Propagate);

			this.comandoBtnOperacaoPower = 
				new SynchronizedCommand(this.TaskBtnOperacaoPower, SynchronizationBehavior.Propagate);
			this.comandoBtnConfiguracaoPower = 
				new SynchronizedCommand(this.TaskBtnConfiguracaoPower, SynchronizationBehavior.Propagate);
			this.comandoBtnPopUpConfiguracaoSistema = 
				new SynchronizedCommand(this.TaskBtnPopUpConfiguracaoSistema, SynchronizationBehavior.Propagate);
			this.comandoBtnPopUpGps = 
				new SynchronizedCommand(this.TaskBtnPopUpGps, SynchronizationBehavior.Propagate);
			this.comandoBtnDoseTeorica = 
				new SynchronizedCommand(this.TaskBtnDoseTeorica, SynchronizationBehavior.Propagate);
			this.comandoBtnTesteCalibracao = 
				new SynchronizedCommand(this.TaskBtnTesteCalibracao, SynchronizationBehavior.Propagate);
			this.comandoBtnTesteRpmMaximo = 
				new SynchronizedCommand(this.TaskBtnTesteRpmMaximo, SynchronizationBehavior.Propagate);
			this.comandoBtnAvaliarCalibracao = 
				new SynchronizedCommand(this.TaskBtnAvaliarCalibracao, SynchronizationBehavior.Propagate);
			this.comandoBtnTanqueDoProduto = 
				new SynchronizedCommand(this.TaskBtnTanqueDoProduto, SynchronizationBehavior.Propagate);
			this.comandoBtnControlador =
			new SynchronizedCommand(this.TaskBtnControlador, SynchronizationBehavior.Propagate);
			this.comandoBtnMotores =
				new SynchronizedCommand(this.TaskBtnMotores, SynchronizationBehavior.Propagate);
			this.comandoBtnCorte =
				new SynchronizedCommand(this.TaskBtnCorte, SynchronizationBehavior.Propagate);
			this.comandoBtnDisco =
				new SynchronizedCommand(this.TaskBtnDisco, SynchronizationBehavior.Propagate);
			this.comandoBtnProduto =
				new SynchronizedCommand(this.TaskBtnProduto, SynchronizationBehavior.Propagate);
			this.comandoBtnTanqueOperacao =
				new SynchronizedCommand(this.TaskBtnTanqueOperacao, SynchronizationBehavior.Propagate);
			this.comandoBtnSair = 
				new SynchronizedCommand(this.TaskBtnSair, SynchronizationBehavior.Propagate);

			this.comandoGuideZoom =
				new SynchronizedCommand(this.TaskGuideZoom, SynchronizationBehavior.Propagate);
			this.comandoGuidePerspectiva =
				new SynchronizedCommand(this.TaskGuidePerspectiva, SynchronizationBehavior.Propagate);
			this.comandoGuideModoNavegacao =
				new SynchronizedCommand(this.TaskGuideModoNavegacao, SynchronizationBehavior.Propagate);

			// The injected presenters are stored unchanged and exposed as read-only properties, so
			// the view and the button handlers share the same instances.
			this.DoseTeorica = doseTeorica;
			this.ConfigurarTanqueProduto = configurarTanqueProduto;
			this.TesteDeCalibracaoSecao = testeDeCalibracaoSecao;
			this.TesteDeRpmMaximoSecao = testeDeRpmMaximoSecao;
			this.AvaliarCalibracaoSecao = avaliarCalibracaoSecao;
			this.GpsPopUp = gpsPopUp;
			this.SistemaPopUp = sistemaPopUp;
			this.ControladorRootPopUp = controladorRootPopUp;
			this.MotorRootPopUp = motorRootPopUp;
			this.RootDiscoPopUp = rootDiscoPopUp;
			this.RootCortePopUp = rootCortePopUp;
			this.RootProdutoPopUp = rootProdutoPopUp;
			this.TanqueRootOperacaoPopUp = tanqueRootOperacaoPopUp;
			this.MotorConfiguracaoAvancadaPopUp = motorConfiguracaoAvancadaPopUp;
			this.servicoRelogio = servicoRelogio;
			this.servicoTrator = servicoTrator;
			// Starts the tank value at 12; it changes only if another caller sets TankCurrent.
			this.TankCurrent = 12;
			// Must be assigned before the next line, which reads TipoControlador through this
			// property.
			this.ControladorDoFertilViewModel = controladorDoFertilViewModel;
			// Takes a one-time snapshot of the controller type as it is at construction; later
			// changes to ControladorDoFertilViewModel.TipoControlador do not update this property.
			this.ControladorOldTmpConfAtual = ControladorDoFertilViewModel.TipoControlador;
			// Operacao is the starting screen, so running NavegarOperacao later changes only
			// Titulo and raises no change for TelaSelecionada.
			this.TelaSelecionada = EnumTelaRoot.Operacao;
			// Empty until the first navigation command sets the screen name.
			this.Titulo = string.Empty;
		}

		public ControladorDoFertilViewModel ControladorDoFertilViewModel { get; }
		/// <summary>
		/// Null until OnRunStarting assigns the session from the run input.
		/// </summary>
		public SessaoUsuario SessaoUsuario { get; private set; }

		public override ICommand BtnConfirmar => this.comandoBtnConfirmar;

		public override ICommand BtnVoltar => this.comandoBtnVoltar;

		public PresenterBase<DoseTeoricaViewModel, Void, Void> DoseTeorica { get; }
		public PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> ConfigurarTanqueProduto { get; }
		public PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> TesteDeCalibracaoSecao { get; }
		public PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> TesteDeRpmMaximoSecao { get; }
		public PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void> AvaliarCalibracaoSecao { get; }
		public PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> MotorConfiguracaoAvancadaPopUp { get; }
		public PresenterBase<GpsPopUpViewModel, Void, Void> GpsPopUp { get; }
		public PresenterBase<SistemaPopUpViewModel, Void, Void> SistemaPopUp { get; }

		public PresenterBase<ControladorRootPopUpViewModel, Void, Void> ControladorRootPopUp { get; }
		public PresenterBase<RootDiscoPopUpViewModel, Void, Void> RootDiscoPopUp { get; }
		public PresenterBase<RootCortePopUpViewModel, Void, Void> RootCortePopUp { get; }
		public PresenterBase<RootProdutoPopUpViewModel, Void, Void> RootProdutoPopUp { get; }
		public PresenterBase<MotorRootPopUpViewModel, Void, Void> MotorRootPopUp { get; }
		public PresenterBase<TanqueRootOperacaoPopUpViewModel, Void, Void> TanqueRootOperacaoPopUp { get; }

		/// <summary>
		/// Each property below repeats one pattern: return early when the new value equals the
		/// stored one, otherwise store it and raise PropertyChanged with the property's own name.
		/// </summary>
		public float TankCurrent
		{
			get => tankCurrent;
			set
			{
				// Uses float ==, so assigning NaN always counts as a change and raises the event,
				// because NaN never equals itself.
				if (this.tankCurrent == value) return;
				this.tankCurrent = value;
				this.OnPropertyChanged(nameof(this.TankCurrent));
			}
		}

		/// <summary>
		/// Set once from the controller in the constructor.
		/// </summary>
		public TipoControlador ControladorOldTmpConfAtual
		{
			get => controladorOldTmpConfAtual;
			set
			{
				if (this.controladorOldTmpConfAtual == value) return;
				this.controladorOldTmpConfAtual = value;
				this.OnPropertyChanged(nameof(this.ControladorOldTmpConfAtual));
			}
		}

		public EnumTelaRoot TelaSelecionada
		{
			get => telaSelecionada;
			set
			{
				if (this.telaSelecionada == value) return;
				this.telaSelecionada = value;
				this.OnPropertyChanged(nameof(this.TelaSelecionada));
			}
		}

		public string Titulo
		{
			get => titulo;
			set
			{
				// Ordinal comparison treats strings that differ only in case or culture as
				// different, so they raise a change.
				if (string.Equals(this.titulo, value, StringComparison.Ordinal)) return;
				this.titulo = value;
				this.OnPropertyChanged(nameof(this.Titulo));
			}
		}

		public bool AplicacaoLigada
		{
			get => aplicacaoLigada;
			set
			{
				if (this.aplicacaoLigada == value) return;
				this.aplicacaoLigada = value;
				this.OnPropertyChanged(nameof(this.AplicacaoLigada));
			}
		}

		/// <summary>
		/// Changed in steps by TaskGuideZoom, which stops adding once the value reaches 20 or -20.
		/// </summary>
		public int GuideZoom
		{
			get => guideZoom;
			set
			{
				if (this.guideZoom == value) return;
				this.guideZoom = value;
				this.OnPropertyChanged(nameof(this.GuideZoom));
			}
		}

		/// <summary>
		/// Set by TaskGuidePerspectiva from an int command argument narrowed to byte.
		/// </summary>
		public byte GuiderPerspectiva
		{
			get => guiderPerspectiva;
			set
			{
				if (this.guiderPerspectiva == value) return;
				this.guiderPerspectiva = value;
				this.OnPropertyChanged(nameof(this.GuiderPerspectiva));
			}
		}

		/// <summary>
		/// Toggled between 0 and 1 by TaskGuideModoNavegacao.
		/// </summary>
		public byte GuideModoNavegacao
		{
			get => guideModoNavegacao;
			set
			{
				if (this.guideModoNavegacao == value) return;
				this.guideModoNavegacao = value;
				this.OnPropertyChanged(nameof(this.GuideModoNavegacao));
			}
		}

		public DateTime DataAtual
		{
			get => dataAtual;
			set
			{
				// DateTime.Equals compares ticks only, so two values that differ only in Kind
				// count as equal and raise no change.
				if (DateTime.Equals(this.dataAtual, value)) return;
				this.dataAtual = value;
				this.OnPropertyChanged(nameof(this.DataAtual));
			}
		}

		/// <summary>
		/// Holds a running average that the tractor speed handler updates with each reading; the
		/// area and productivity properties below work the same way.
		/// </summary>
		public double VelocidadeAtual
		{
			get => velocidadeAtual;
			set
			{
				if (this.velocidadeAtual == value) return;
				this.velocidadeAtual = value;
				this.OnPropertyChanged(nameof(this.VelocidadeAtual));
			}
		}

		public double AreaAtual
		{
			get => areaAtual;
			set
			{
				if (this.areaAtual == value) return;
				this.areaAtual = value;
				this.OnPropertyChanged(nameof(this.AreaAtual));
			}
		}

		public double ProdutividadeAtual
		{
			get => produtividadeAtual;
			set
			{
				if (this.produtividadeAtual == value) return;
				this.produtividadeAtual = value;
				this.OnPropertyChanged(nameof(this.ProdutividadeAtual));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnSistema
		{
			get => configuracaoEstadoBtnSistema;
			set
			{
				if (this.configuracaoEstadoBtnSistema == value) return;
				this.configuracaoEstadoBtnSistema = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnSistema));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnGps
		{
			get => configuracaoEstadoBtnGps;
			set
			{
				if (this.configuracaoEstadoBtnGps == value) return;
				this.configuracaoEstadoBtnGps = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnGps));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnDoseTeorica
		{
			get => configuracaoEstadoBtnDoseTeorica;
			set
			{
				if (this.configuracaoEstadoBtnDoseTeorica == value) return;
				this.configuracaoEstadoBtnDoseTeorica = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnDoseTeorica));
			}
		}

		/// <summary>
		/// Separate from ConfiguracaoEstadoBtnDoseTeorica so the dose button on both the
		/// configuration and the operation screen can show the pressed state.
		/// </summary>
		public EstadosDoBotao OperacaoEstadoBtnDoseTeorica
		{
			get => operacaoEstadoBtnDoseTeorica;
			set
			{
				if (this.operacaoEstadoBtnDoseTeorica == value) return;
				this.operacaoEstadoBtnDoseTeorica = value;
				this.OnPropertyChanged(nameof(this.OperacaoEstadoBtnDoseTeorica));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnTesteCalibracao
		{
			get => configuracaoEstadoBtnTesteCalibracao;
			set
			{
				if (this.configuracaoEstadoBtnTesteCalibracao == value) return;
				this.configuracaoEstadoBtnTesteCalibracao = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnTesteCalibracao));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnTesteRpmMaximo
		{
			get => configuracaoEstadoBtnTesteRpmMaximo;
			set
			{
				if (this.configuracaoEstadoBtnTesteRpmMaximo == value) return;
				this.configuracaoEstadoBtnTesteRpmMaximo = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnTesteRpmMaximo));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnAvaliarCalibracao
		{
			get => configuracaoEstadoBtnAvaliarCalibracao;
			set
			{
				if (this.configuracaoEstadoBtnAvaliarCalibracao == value) return;
				this.configuracaoEstadoBtnAvaliarCalibracao = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnAvaliarCalibracao));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnTanqueProduto
		{
			get => configuracaoEstadoBtnTanqueProduto;
			set
			{
				if (this.configuracaoEstadoBtnTanqueProduto == value) return;
				this.configuracaoEstadoBtnTanqueProduto = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnTanqueProduto));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnControlador
		{
			get => configuracaoEstadoBtnControlador;
			set
			{
				if (this.configuracaoEstadoBtnControlador == value) return;
				this.configuracaoEstadoBtnControlador = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnControlador));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnMotor1
		{
			get => configuracaoEstadoBtnMotor1;
			set
			{
				if (this.configuracaoEstadoBtnMotor1 == value) return;
				this.configuracaoEstadoBtnMotor1 = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnMotor1));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnMotor2
		{
			get => configuracaoEstadoBtnMotor2;
			set
			{
				if (this.configuracaoEstadoBtnMotor2 == value) return;
				this.configuracaoEstadoBtnMotor2 = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnMotor2));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnCorte
		{
			get => configuracaoEstadoBtnCorte;
			set
			{
				if (this.configuracaoEstadoBtnCorte == value) return;
				this.configuracaoEstadoBtnCorte = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnCorte));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnDisco
		{
			get => configuracaoEstadoBtnDisco;
			set
			{
				if (this.configuracaoEstadoBtnDisco == value) return;
				this.configuracaoEstadoBtnDisco = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnDisco));
			}
		}

		public EstadosDoBotao ConfiguracaoEstadoBtnProduto1
		{
			get => configuracaoEstadoBtnProduto1;
			set
			{
				if (this.configuracaoEstadoBtnProduto1 == value) return;
				this.configuracaoEstadoBtnProduto1 = value;
				this.OnPropertyChanged(nameof(this.ConfiguracaoEstadoBtnProduto1));
			}
		}

		/// <summary>
		/// The operation screen's tank button state, set only by TaskBtnTanqueOperacao.
		/// </summary>
		public EstadosDoBotao OperacaoEstadoBtnTanque
		{
			get => operacaoEstadoBtnTanque;
			set
			{
				if (this.operacaoEstadoBtnTanque == value) return;
				this.operacaoEstadoBtnTanque = value;
				this.OnPropertyChanged(nameof(this.OperacaoEstadoBtnTanque));
			}
		}

		public ICommand NavegarConfiguracao => this.comandoNavegarConfiguracao;
		public ICommand BtnOperacaoPower => this.comandoBtnOperacaoPower;
		public ICommand BtnConfiguracaoPower => this.comandoBtnConfiguracaoPower;

		public ICommand BtnPopUpConfiguracaoSistema => this.comandoBtnPopUpConfiguracaoSistema;
		public ICommand BtnPopUpGps => this.comandoBtnPopUpGps;

		public ICommand BtnDoseTeorica => this.comandoBtnDoseTeorica;
		public ICommand BtnTesteCalibracao => this.comandoBtnTesteCalibracao;
		public ICommand BtnTesteRpmMaximo => this.comandoBtnTesteRpmMaximo;
		public ICommand BtnAvaliarCalibracao => this.comandoBtnAvaliarCalibracao;
		public ICommand BtnTanqueDoProduto => this.comandoBtnTanqueDoProduto;
		public ICommand BtnControlador => this.comandoBtnControlador;
		public ICommand BtnMotores => this.comandoBtnMotores;


		public ICommand BtnCorte => this.comandoBtnCorte;
		public ICommand BtnDisco => this.comandoBtnDisco;
		public ICommand BtnProduto => this.comandoBtnProduto;
		public ICommand BtnTanqueOperacao => this.comandoBtnTanqueOperacao;
		public ICommand BtnSair => this.comandoBtnSair;

		public ICommand NavegarOperacao => this.comandoNavegarOperacao;
		public ICommand NavegarNavegacao => this.comandoNavegarNavegacao;
		public ICommand IGuideZoom => this.comandoGuideZoom;
		public ICommand IGuidePerspectiva => this.comandoGuidePerspectiva;

		public ICommand IGuideModoNavegacao => this.comandoGuideModoNavegacao;

		protected override async Task OnRunStarting((SessaoUsuario SessaoUsuario, bool FecharAppBtnSair) input)
		{
			// Runs before anything else, so a null session stops the run before any service starts
			// or any handler is attached.
			Requires.NotNull(input.SessaoUsuario, "SessaoUsuario");
			this.SessaoUsuario = input.SessaoUsuario;
			this.fecharAppBtnSair = input.FecharAppBtnSair;
			// Starts the fertiliser controller model with the same session.
			this.ControladorDoFertilViewModel.Run(input.SessaoUsuario);
			this.servicoRelogio.Start();
			this.servicoTrator.Start();
			// Each handler averages the new reading with the value already shown, weighting them
			// equally. Starting from 0, a reading of 8 shows 4; a second reading of 8 shows 6.
			// This smooths jumps between readings.
			this.servicoTrator.VelocidadeAtual += (s, e) =>
			{
				VelocidadeAtual = (e + VelocidadeAtual) / 2;
			};
			this.servicoTrator.AreaAtual += (s, e) =>
			{
				AreaAtual = (e + AreaAtual) / 2;
			};
			this.servicoTrator.ProdutividadeAtual += (s, e) =>
			{
				ProdutividadeAtual = (e + ProdutividadeAtual) / 2;
			};
			// Application power always starts off when the run begins; the two power buttons
			// toggle it afterwards.
			this.AplicacaoLigada = false;
			// Passes clock ticks straight to DataAtual with no averaging.
			this.servicoRelogio.DataAtualizada += this.AtualizarADataAtual;
			// Goes through the command rather than calling TaskNavegarOperacao directly, so the
			// first screen is selected the same way a button press would select it.
			this.NavegarOperacao.Execute(null);
			// The base run start is awaited last, after the session, services and first screen are
			// in place.
			await base.OnRunStarting(input);
		}

		/// <summary>
		/// Stops the services first so their events stop updating this object while the commands
		/// are torn down. It runs the same steps whatever the disposing argument is, then defers to
		/// the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.servicoRelogio.Stop();
			this.servicoTrator.Stop();
			this.comandoBtnConfirmar.Dispose();
			this.comandoBtnVoltar.Dispose();
			this.comandoNavegarOperacao.Dispose();
			this.comandoNavegarConfiguracao.Dispose();
			this.comandoNavegarNavegacao.Dispose();
			this.comandoBtnOperacaoPower.Dispose();
			this.comandoBtnConfiguracaoPower.Dispose();
			this.comandoBtnPopUpConfiguracaoSistema.Dispose();
			this.comandoBtnPopUpGps.Dispose();
			this.comandoBtnDoseTeorica.Dispose();
			this.comandoBtnTesteCalibracao.Dispose();
			this.comandoBtnTesteRpmMaximo.Dispose();
			this.comandoBtnAvaliarCalibracao.Dispose();
			this.comandoBtnTanqueDoProduto.Dispose();
			this.comandoBtnControlador.Dispose();
			this.comandoBtnMotores.Dispose();
			this.comandoBtnCorte.Dispose();
			this.comandoBtnDisco.Dispose();
			this.comandoBtnProduto.Dispose();
			this.comandoBtnTanqueOperacao.Dispose();
			this.comandoBtnSair.Dispose();
			this.comandoGuideZoom.Dispose();
			this.comandoGuidePerspectiva.Dispose();
			this.comandoGuideModoNavegacao.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Accepts only a boxed int; any other argument type, including a numeric string, is
		/// ignored. The int is cast to byte, so in an unchecked context values outside 0 to 255
		/// wrap, for example 300 becomes 44.
		/// </summary>
		private Task TaskGuidePerspectiva(object arg)
		{
			if (arg is int nArg)
				this.GuiderPerspectiva = (byte)nArg;

			return Task.CompletedTask;
		}

		/// <summary>
		/// Any value other than 0 becomes 0 and 0 becomes 1, so repeated presses alternate between
		/// the two modes.
		/// </summary>
		private Task TaskGuideModoNavegacao()
		{
			this.GuideModoNavegacao = this.GuideModoNavegacao == 0 ? (byte)1 : (byte)0;
			return Task.CompletedTask;
		}

		/// <summary>
		/// The argument is cast to string, so a non-string argument throws InvalidCastException. A
		/// null or non-numeric string makes TryParse fail and leaves the zoom unchanged.
		/// </summary>
		private Task TaskGuideZoom(object arg)
		{
			if (int.TryParse((string)arg, out int nArg))
			{
				// The limits test the current value, not the result of the step. From 18, a step
				// of +5 gives 23; after that every positive step is refused until a negative step
				// brings the value below 20.
				if(nArg > 0 && this.GuideZoom >= 20)
				{
					return Task.CompletedTask;
				}
				if (nArg < 0 && this.GuideZoom <= -20)
				{
					return Task.CompletedTask;
				}

				this.GuideZoom += nArg;
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// The three navigation handlers each set the screen enum and a matching title that the
		/// view binds to.
		/// </summary>
		private Task TaskNavegarOperacao()
		{
			this.TelaSelecionada = EnumTelaRoot.Operacao;
			this.Titulo = "Operacao";
			return Task.CompletedTask;
		}

		private Task TaskNavegarConfiguracao()
		{
			this.TelaSelecionada = EnumTelaRoot.Configuracao;
			this.Titulo = "Configuração";
			return Task.CompletedTask;
		}

		private Task TaskNavegarNavegacao()
		{
			this.TelaSelecionada = EnumTelaRoot.Navegacao;
			this.Titulo = "Navegação";
			return Task.CompletedTask;
		}

		private void AtualizarADataAtual(object sender, DateTime e)
		{
			this.DataAtual = e;
		}

		private Task TaskBtnConfirmar()
		{
			return Task.CompletedTask;
		}

		private Task TaskBtnVoltar()
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// Operation and configuration power buttons flip the same AplicacaoLigada flag, so a press
		/// on either screen changes the state shown on both.
		/// </summary>
		private Task TaskBtnOperacaoPower()
		{
			this.AplicacaoLigada = !this.AplicacaoLigada;
			return Task.CompletedTask;
		}

		private Task TaskBtnConfiguracaoPower()
		{
			this.AplicacaoLigada = !this.AplicacaoLigada;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Pop-up handler pattern: mark the button pressed, await the presenter's run, then reset
		/// it. If RunAsync throws, the reset line is skipped and the button stays Pressionado.
		/// </summary>
		private async Task TaskBtnPopUpConfiguracaoSistema()
		{
			this.ConfiguracaoEstadoBtnSistema = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(SistemaPopUp, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnSistema = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnPopUpGps()
		{
			this.ConfiguracaoEstadoBtnGps = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(GpsPopUp, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnGps = EstadosDoBotao.Normal;
		}


		/// <summary>
		/// Marks the button on both screens, because the same dose presenter opens from each screen
		/// and both buttons should show pressed while it is open.
		/// </summary>
		private async Task TaskBtnDoseTeorica()
		{
			this.ConfiguracaoEstadoBtnDoseTeorica = EstadosDoBotao.Pressionado;
			this.OperacaoEstadoBtnDoseTeorica = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(DoseTeorica, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnDoseTeorica = EstadosDoBotao.Normal;
			this.OperacaoEstadoBtnDoseTeorica = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnTesteCalibracao()
		{
			this.ConfiguracaoEstadoBtnTesteCalibracao = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(TesteDeCalibracaoSecao, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnTesteCalibracao = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnTesteRpmMaximo()
		{
			this.ConfiguracaoEstadoBtnTesteRpmMaximo = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(TesteDeRpmMaximoSecao, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnTesteRpmMaximo = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnAvaliarCalibracao()
		{
			this.ConfiguracaoEstadoBtnAvaliarCalibracao = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(AvaliarCalibracaoSecao, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnAvaliarCalibracao = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnTanqueDoProduto()
		{
			this.ConfiguracaoEstadoBtnTanqueProduto = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(ConfigurarTanqueProduto, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnTanqueProduto = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnControlador()
		{
			this.ConfiguracaoEstadoBtnControlador = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(ControladorRootPopUp, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnControlador = EstadosDoBotao.Normal;
		}

		/// <summary>
		/// Takes the motor number from the command argument's text; a null argument throws on
		/// ToString, and non-numeric text returns without any change.
		/// </summary>
		private async Task TaskBtnMotores(object produto)
		{
			if(!Int32.TryParse(produto.ToString(), out int nProduto))
				return;

			// Tells the shared motor pop-up which product it serves before presenting it. This
			// runs before the switch, so a number other than 1 or 2 still updates Produto but
			// opens nothing.
			this.MotorRootPopUp.ModeloApresentacao.Produto = nProduto;
			switch (nProduto)
			{
				// Motors 1 and 2 share one pop-up presenter and differ only in which button state
				// is marked.
				case 1:
					this.ConfiguracaoEstadoBtnMotor1 = EstadosDoBotao.Pressionado;
					await this.NavigationController.RunAsync(MotorRootPopUp, NavigationAction.Present);
					this.ConfiguracaoEstadoBtnMotor1 = EstadosDoBotao.Normal;
					break;
				case 2:
					this.ConfiguracaoEstadoBtnMotor2 = EstadosDoBotao.Pressionado;
					await this.NavigationController.RunAsync(MotorRootPopUp, NavigationAction.Present);
					this.ConfiguracaoEstadoBtnMotor2 = EstadosDoBotao.Normal;
					break;
			}
		}

		private async Task TaskBtnCorte()
		{
			this.ConfiguracaoEstadoBtnCorte = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(RootCortePopUp, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnCorte = EstadosDoBotao.Normal;
		}

		private async Task TaskBtnDisco()
		{
			this.ConfiguracaoEstadoBtnDisco = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(RootDiscoPopUp, NavigationAction.Present);
			this.ConfiguracaoEstadoBtnDisco = EstadosDoBotao.Normal;
		}

		/// <summary>
		/// Works like TaskBtnMotores: the argument is parsed as a product number, which is written
		/// to the product pop-up's model even when it is not 1.
		/// </summary>
		private async Task TaskBtnProduto(object produto)
		{
			if (!Int32.TryParse(produto.ToString(), out int nProduto))
				return;

			this.RootProdutoPopUp.ModeloApresentacao.Produto = nProduto;
			switch (nProduto)
			{
				// Only product 1 marks a button and presents the pop-up; any other number only
				// updates Produto.
				case 1:
					this.ConfiguracaoEstadoBtnProduto1 = EstadosDoBotao.Pressionado;
					await this.NavigationController.RunAsync(RootProdutoPopUp, NavigationAction.Present);
					this.ConfiguracaoEstadoBtnProduto1 = EstadosDoBotao.Normal;
					break;
			}
		}
		private async Task TaskBtnTanqueOperacao()
		{
			this.OperacaoEstadoBtnTanque = EstadosDoBotao.Pressionado;
			await this.NavigationController.RunAsync(TanqueRootOperacaoPopUp, NavigationAction.Present);
			this.OperacaoEstadoBtnTanque = EstadosDoBotao.Normal;
		}

		/// <summary>
		/// Asks for confirmation with No as the default answer; any result other than Yes leaves
		/// the app running.
		/// </summary>
		private async Task TaskBtnSair()
		{
			var queryResult = await this.MessageDialog.ShowQuestionAsync("Deseja sair da aplicação?", null, MessageDialogResult.No);

			if (queryResult == MessageDialogResult.Yes)
			{
				// Environment.Exit(0) ends the process with exit code 0. Otherwise Finish
				// completes this model's run with Void.Value and hands control back to whatever
				// started it.
				if (this.fecharAppBtnSair)
					Environment.Exit(0);
				else
					await base.Finish(Void.Value);
			}
		}
	}
}
