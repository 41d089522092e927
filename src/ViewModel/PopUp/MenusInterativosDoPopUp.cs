/*
 * Runs a pop-up menu whose buttons each open one sub-screen: configuration, test, evaluation or
 * tank screens. The constructor stores sixteen presenter factories and binds sixteen commands, one
 * to each private Task method. When a command runs, its method reads a lazy property that creates
 * the presenter on first use and caches it in a field. For eight of the screens it then copies the
 * current Produto into that presenter's view model, and finally pushes the presenter through the
 * inherited NavigationController. Later presses reuse the cached presenter. Dispose releases every
 * command and only the presenters that were actually created.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using UseCase = Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    /// <summary>
    /// Both type arguments are Void, so the run takes no input and returns no result. The class
    /// implements IDisposable because its Dispose releases the commands and presenters this
    /// instance builds.
    /// </summary>
    public class MenusInterativosDoPopUp : ModeloApresentacaoBase<Void, Void>, IDisposable
    {
        /// <summary>
        /// There is one factory per reachable screen. Each factory is called only by its matching
        /// lazy property, and only while the cached field is still null, so a factory whose Create
        /// returns a presenter is called at most once per instance.
        /// </summary>
        private readonly Factory<UseCase.PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void>> fabricaConfiguracaoEnderecoDisco;
        private readonly Factory<UseCase.PresenterBase<ConfiguracaoDeControleViewModel, Void, Void>> fabricaConfiguracaoDeControle;
        private readonly Factory<UseCase.PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void>> fabricaConfiguracaoDePulsos;
        private readonly Factory<UseCase.PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void>> fabricaConfiguracaoDeEndereco;
        private readonly Factory<UseCase.PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void>> fabricaFaixaDeErroDaDose;
        private readonly Factory<UseCase.PresenterBase<InerciaDoCorteDeSecaoViewModel, Void, Void>> fabricaInerciaDoCorteDeSecao;
        private readonly Factory<UseCase.PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void>> fabricaEnderecoDaEletronicaProduto;
        private readonly Factory<UseCase.PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void>> fabricaConfigurarControleDoDiscoDistribuicao;
        private readonly Factory<UseCase.PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void>> fabricaTesteDeCalibracaoSecao;
        private readonly Factory<UseCase.PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void>> fabricaTesteRpmMaximo;
        private readonly Factory<UseCase.PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void>> fabricaAvaliarCalibracaoSecao;
        private readonly Factory<UseCase.PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void>> fabricaConfigurarTanqueProduto;
        private readonly Factory<UseCase.PresenterBase<ConfiguracaoEnderecoSensorDeTrabalhoViewModel, Void, Void>> fabricaConfiguracaoEnderecoSensorDeTrabalho;
        private readonly Factory<UseCase.PresenterBase<EncherTanqueViewModel, Void, Void>> fabricaEncherTanque;
        private readonly Factory<UseCase.PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void>> fabricaMotorConfiguracaoAvancada;
        private readonly Factory<UseCase.PresenterBase<AvaliarCalibracaoProdutoViewModel, Void, Void>> fabricaAvaliarCalibracaoProduto;
        /// <summary>
        /// These fields stay null until the matching property is first read. Dispose reads the
        /// fields rather than the properties, so screens that were never opened are not created
        /// just to be disposed.
        /// </summary>
        private UseCase.PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> testeDeCalibracaoSecao;
        private UseCase.PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> testeRpmMaximo;
        private UseCase.PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void> avaliarCalibracaoSecao;
        private UseCase.PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void> configuracaoEnderecoDisco;
        private UseCase.PresenterBase<ConfiguracaoDeControleViewModel, Void, Void> configuracaoDeControle;
        private UseCase.PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void> configuracaoDePulsos;
        private UseCase.PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void> configuracaoDeEndereco;
        private UseCase.PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> faixaDeErroDaDose;
        private UseCase.PresenterBase<InerciaDoCorteDeSecaoViewModel, Void, Void> inerciaDoCorteDeSecao;
        private UseCase.PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void> enderecoDaEletronicaProduto;
        private UseCase.PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void> configurarControleDoDiscoDistribuicao;
        private UseCase.PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> configurarTanqueProduto;
        private UseCase.PresenterBase<ConfiguracaoEnderecoSensorDeTrabalhoViewModel, Void, Void> configuracaoEnderecoSensorDeTrabalho;
        private UseCase.PresenterBase<EncherTanqueViewModel, Void, Void> encherTanque;
        private UseCase.PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> motorConfiguracaoAvancada;
        private UseCase.PresenterBase<AvaliarCalibracaoProdutoViewModel, Void, Void> avaliarCalibracaoProduto;
        /// <summary>
        /// The first Dispose call sets this flag, so any repeated call returns immediately and
        /// nothing is disposed twice.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// This value is copied into a sub-screen's view model each time one of the eight
        /// Produto-forwarding commands runs. Until the Produto setter changes it, every forwarded
        /// screen receives 10.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int produto = 10;
        /// <summary>
        /// This backs TankCurrent. It starts at the float default 0 and is moved to 12 in the
        /// constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private float tankCurrent;
        /// <summary>
        /// The DebuggerBrowsable(Never) attribute hides these backing fields in the debugger, so
        /// only the public command properties appear there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnFaixaDeErro;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnInerciaDoCorteDeSecao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfiguracaoDeControle;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfiguracaoDeEndereco;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfiguracaoDePulsos;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfigurarEnderecoDisco;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfiguracaoAvancada;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnEnderecoDaEletronicaProduto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnControleDiscoDistribuicao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnTesteCalibracaoSecao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnTesteRpmMaximo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnAvaliarCalibracaoProduto;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfigurarTanque;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnAvaliarCalibracaoSecao;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnConfigurarEnderecoSensorTrabalho;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SynchronizedCommand comandoBtnEncherTanque;

        /// <summary>
        /// Arguments are stored as given, with no null checks. A null factory therefore fails only
        /// when its property is first read, not during construction.
        /// </summary>
        public MenusInterativosDoPopUp(Bus bus, MessageDialog messageDialog, NavigationController navigationController, Factory<UseCase.PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void>> fabricaConfiguracaoEnderecoDisco, Factory<UseCase.PresenterBase<ConfiguracaoDeControleViewModel, Void, Void>> fabricaConfiguracaoDeControle, Factory<UseCase.PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void>> fabricaConfiguracaoDePulsos, Factory<UseCase.PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void>> fabricaConfiguracaoDeEndereco, Factory<UseCase.PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void>> fabricaFaixaDeErroDaDose, Factory<UseCase.PresenterBase<InerciaDoCorteDeSecaoViewModel, Void, Void>> fabricaInerciaDoCorteDeSecao, Factory<UseCase.PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void>> fabricaEnderecoDaEletronicaProduto, Factory<UseCase.PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void>> fabricaConfigurarControleDoDiscoDistribuicao, Factory<UseCase.PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void>> fabricaTesteDeCalibracaoSecao, Factory<UseCase.PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void>> fabricaTesteRpmMaximo, Factory<UseCase.PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void>> fabricaAvaliarCalibracaoSecao, Factory<UseCase.PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void>> fabricaConfigurarTanqueProduto, Factory<UseCase.PresenterBase<ConfiguracaoEnderecoSensorDeTrabalhoViewModel, Void, Void>> fabricaConfiguracaoEnderecoSensorDeTrabalho, Factory<UseCase.PresenterBase<EncherTanqueViewModel, Void, Void>> fabricaEncherTanque, Factory<UseCase.PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void>> fabricaMotorConfiguracaoAvancada, Factory<UseCase.PresenterBase<AvaliarCalibracaoProdutoViewModel, Void, Void>> fabricaAvaliarCalibracaoProduto) : base(bus, messageDialog, navigationController)
        {
            this.fabricaConfiguracaoEnderecoDisco = fabricaConfiguracaoEnderecoDisco;
            this.fabricaConfiguracaoDeControle = fabricaConfiguracaoDeControle;
            this.fabricaConfiguracaoDePulsos = fabricaConfiguracaoDePulsos;
            this.fabricaConfiguracaoDeEndereco = fabricaConfiguracaoDeEndereco;
            this.fabricaFaixaDeErroDaDose = fabricaFaixaDeErroDaDose;
            this.fabricaInerciaDoCorteDeSecao = fabricaInerciaDoCorteDeSecao;
            this.fabricaEnderecoDaEletronicaProduto = fabricaEnderecoDaEletronicaProduto;
            this.fabricaConfigurarControleDoDiscoDistribuicao = fabricaConfigurarControleDoDiscoDistribuicao;
            this.fabricaTesteDeCalibracaoSecao = fabricaTesteDeCalibracaoSecao;
            this.fabricaTesteRpmMaximo = fabricaTesteRpmMaximo;
            this.fabricaAvaliarCalibracaoSecao = fabricaAvaliarCalibracaoSecao;
            this.fabricaConfigurarTanqueProduto = fabricaConfigurarTanqueProduto;
            this.fabricaConfiguracaoEnderecoSensorDeTrabalho = fabricaConfiguracaoEnderecoSensorDeTrabalho;
            this.fabricaEncherTanque = fabricaEncherTanque;
            this.fabricaMotorConfiguracaoAvancada = fabricaMotorConfiguracaoAvancada;
            this.fabricaAvaliarCalibracaoProduto = fabricaAvaliarCalibracaoProduto;
           // Each command is assigned through its property setter, so each assignment raises that
           // property's change notification. All sixteen commands pass
           // SynchronizationBehavior.Exclusive and true in the same way. Each wraps the private
           // TaskBtn method whose suffix matches the command's name.
           ComandoBtnConfiguracaoDeControle = new SynchronizedCommand(TaskBtnConfiguracaoDeControle,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnConfiguracaoDeEndereco = new SynchronizedCommand(TaskBtnConfiguracaoDeEndereco,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnConfiguracaoDePulsos = new SynchronizedCommand(TaskBtnConfiguracaoDePulsos,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnConfigurarEnderecoDisco = new SynchronizedCommand(TaskBtnConfigurarEnderecoDisco,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnEnderecoDaEletronicaProduto = new SynchronizedCommand(TaskBtnEnderecoDaEletronicaProduto,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnFaixaDeErro = new SynchronizedCommand(TaskBtnFaixaDeErro, SynchronizationBehavior.Exclusive, true);
            ComandoBtnInerciaDoCorteDeSecao = new SynchronizedCommand(TaskBtnInerciaDoCorteDeSecao,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnControleDiscoDistribuicao = new SynchronizedCommand(TaskBtnControleDiscoDistribuicao,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnTesteCalibracaoSecao =
                new SynchronizedCommand(TaskBtnTesteCalibracaoSecao, SynchronizationBehavior.Exclusive, true);
            ComandoBtnTesteRpmMaximo = new SynchronizedCommand(TaskBtnTesteRpmMaximo,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnConfigurarTanque = new SynchronizedCommand(TaskBtnConfigurarTanque,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnAvaliarCalibracaoSecao = new SynchronizedCommand(TaskBtnAvaliarCalibracaoSecao,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnConfigurarEnderecoSensorTrabalho = new SynchronizedCommand(TaskBtnConfigurarEnderecoSensorTrabalho,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnEncherTanque = new SynchronizedCommand(TaskBtnEncherTanque,
                SynchronizationBehavior.Exclusive, true);
            // The advanced-configuration button opens the MotorConfiguracaoAvancada presenter, not
            // a screen named after the button.
            ComandoBtnConfiguracaoAvancada = new SynchronizedCommand(TaskBtnConfiguracaoAvancada,
                SynchronizationBehavior.Exclusive, true);
            ComandoBtnAvaliarCalibracaoProduto = new SynchronizedCommand(TaskBtnAvaliarCalibracaoProduto,
                SynchronizationBehavior.Exclusive, true);

            // This goes through the property rather than the field, so the change from 0 to 12
            // passes the equality check and raises TankCurrent's notification.
            TankCurrent = 12f;
        }

        /// <summary>
        /// Lazy getter: ?? returns the cached presenter when there is one. Only when the field is
        /// null does it call the factory and store the result. The first read creates the
        /// presenter, and every later read returns that same instance with whatever state earlier
        /// visits left in it.
        /// </summary>
        public UseCase.PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void> ConfiguracaoEnderecoDisco =>
            configuracaoEnderecoDisco ??
            (configuracaoEnderecoDisco = fabricaConfiguracaoEnderecoDisco.Create());

        /// <summary>
        /// This presenter is one of the eight that receive Produto before being pushed, in
        /// TaskBtnConfiguracaoDeControle.
        /// </summary>
        public UseCase.PresenterBase<ConfiguracaoDeControleViewModel, Void, Void> ConfiguracaoDeControle =>
            configuracaoDeControle ??
            (configuracaoDeControle = fabricaConfiguracaoDeControle.Create());

        public UseCase.PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void> ConfiguracaoDePulsos =>
            configuracaoDePulsos ??
            (configuracaoDePulsos = fabricaConfiguracaoDePulsos.Create());

        public UseCase.PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void> ConfiguracaoDeEndereco =>
            configuracaoDeEndereco ??
            (configuracaoDeEndereco = fabricaConfiguracaoDeEndereco.Create());

        /// <summary>
        /// This presenter also receives Produto before every push, so its view model always
        /// reflects the menu's value at the moment of the press.
        /// </summary>
        public UseCase.PresenterBase<FaixaDeErroDaDoseViewModel, Void, Void> FaixaDeErroDaDose =>
            faixaDeErroDaDose ?? (faixaDeErroDaDose = fabricaFaixaDeErroDaDose.Create());

        public UseCase.PresenterBase<InerciaDoCorteDeSecaoViewModel, Void, Void> InerciaDoCorteDeSecao =>
            inerciaDoCorteDeSecao ?? (inerciaDoCorteDeSecao = fabricaInerciaDoCorteDeSecao.Create());

        /// <summary>
        /// This presenter receives no Produto from this menu; its view model keeps whatever its own
        /// presenter sets.
        /// </summary>
        public UseCase.PresenterBase<EnderecoDaEletronicaProdutoViewModel, Void, Void> EnderecoDaEletronicaProduto =>
            enderecoDaEletronicaProduto ??
            (enderecoDaEletronicaProduto = fabricaEnderecoDaEletronicaProduto.Create());

        public UseCase.PresenterBase<ConfigurarControleDoDiscoDistribuicaoViewModel, Void, Void>
            ConfigurarControleDoDiscoDistribuicao =>
            configurarControleDoDiscoDistribuicao ??
            (configurarControleDoDiscoDistribuicao = fabricaConfigurarControleDoDiscoDistribuicao.Create());

        /// <summary>
        /// This presenter is pushed without any Produto copy, as are the RPM test and section
        /// evaluation presenters that follow.
        /// </summary>
        public UseCase.PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> TesteDeCalibracaoSecao =>
            testeDeCalibracaoSecao ?? (testeDeCalibracaoSecao = fabricaTesteDeCalibracaoSecao.Create());

        public UseCase.PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> TesteRpmMaximo =>
            testeRpmMaximo ?? (testeRpmMaximo = fabricaTesteRpmMaximo.Create());

        public UseCase.PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void> AvaliarCalibracaoSecao =>
            avaliarCalibracaoSecao ?? (avaliarCalibracaoSecao = fabricaAvaliarCalibracaoSecao.Create());

        /// <summary>
        /// This presenter receives Produto before each push in TaskBtnConfigurarTanque.
        /// </summary>
        public UseCase.PresenterBase<ConfigurarTanqueProdutoViewModel, Void, Void> ConfigurarTanqueProduto =>
            configurarTanqueProduto ?? (configurarTanqueProduto = fabricaConfigurarTanqueProduto.Create());

        public UseCase.PresenterBase<ConfiguracaoEnderecoSensorDeTrabalhoViewModel, Void, Void>
            ConfiguracaoEnderecoSensorDeTrabalho =>
            configuracaoEnderecoSensorDeTrabalho ?? (configuracaoEnderecoSensorDeTrabalho =
                fabricaConfiguracaoEnderecoSensorDeTrabalho.Create());

        public UseCase.PresenterBase<EncherTanqueViewModel, Void, Void> EncherTanque =>
            encherTanque ?? (encherTanque = fabricaEncherTanque.Create());

        /// <summary>
        /// This presenter is opened by ComandoBtnConfiguracaoAvancada. It receives Produto before
        /// each push.
        /// </summary>
        public UseCase.PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> MotorConfiguracaoAvancada =>
            motorConfiguracaoAvancada ?? (motorConfiguracaoAvancada = fabricaMotorConfiguracaoAvancada.Create());

        public UseCase.PresenterBase<AvaliarCalibracaoProdutoViewModel, Void, Void> AvaliarCalibracaoProduto =>
            avaliarCalibracaoProduto ?? (avaliarCalibracaoProduto = fabricaAvaliarCalibracaoProduto.Create());

        /// <summary>
        /// The setter only stores the value and notifies. It does not touch cached presenters, so
        /// screens already created keep their old Produto until their command runs again and copies
        /// the new value.
        /// </summary>
        public int Produto
        {
            get => produto;

            set
            {
                // An equal value returns early without a notification. For example, assigning 10
                // to a fresh instance changes nothing and raises nothing.
                if (produto == value)
                {
                    return;
                }

                produto = value;
                OnPropertyChanged(nameof(Produto));
            }
        }

        /// <summary>
        /// Bindable float with change notification. Nothing else in this class reads it after the
        /// constructor sets 12.
        /// </summary>
        public float TankCurrent
        {
            get => tankCurrent;

            set
            {
                // The comparison is exact, so 12f followed by 12.0001f notifies. Because NaN never
                // equals itself, every assignment of NaN notifies.
                if (tankCurrent == value)
                {
                    return;
                }

                tankCurrent = value;
                OnPropertyChanged(nameof(TankCurrent));
            }
        }

        /// <summary>
        /// Every command property follows this pattern: the getter returns the field set in the
        /// constructor, and the setter lets a binding or caller swap in another command.
        /// </summary>
        public SynchronizedCommand ComandoBtnFaixaDeErro
        {
            get => comandoBtnFaixaDeErro;

            set
            {
                // The static object.Equals treats two nulls as equal and otherwise defers to the
                // command's own Equals. Reassigning the same instance, or null over null,
                // therefore raises no notification.
                if (Equals(comandoBtnFaixaDeErro, value))
                {
                    return;
                }

                comandoBtnFaixaDeErro = value;
                OnPropertyChanged(nameof(ComandoBtnFaixaDeErro));
            }
        }

        public SynchronizedCommand ComandoBtnInerciaDoCorteDeSecao
        {
            get => comandoBtnInerciaDoCorteDeSecao;

            set
            {
                if (Equals(comandoBtnInerciaDoCorteDeSecao, value))
                {
                    return;
                }

                comandoBtnInerciaDoCorteDeSecao = value;
                OnPropertyChanged(nameof(ComandoBtnInerciaDoCorteDeSecao));
            }
        }

        public SynchronizedCommand ComandoBtnConfiguracaoDeControle
        {
            get => comandoBtnConfiguracaoDeControle;

            set
            {
                if (Equals(comandoBtnConfiguracaoDeControle, value))
                {
                    return;
                }

                comandoBtnConfiguracaoDeControle = value;
                OnPropertyChanged(nameof(ComandoBtnConfiguracaoDeControle));
            }
        }

        public SynchronizedCommand ComandoBtnConfiguracaoDeEndereco
        {
            get => comandoBtnConfiguracaoDeEndereco;

            set
            {
                if (Equals(comandoBtnConfiguracaoDeEndereco, value))
                {
                    return;
                }

                comandoBtnConfiguracaoDeEndereco = value;
                OnPropertyChanged(nameof(ComandoBtnConfiguracaoDeEndereco));
            }
        }

        public SynchronizedCommand ComandoBtnConfiguracaoDePulsos
        {
            get => comandoBtnConfiguracaoDePulsos;

            set
            {
                if (Equals(comandoBtnConfiguracaoDePulsos, value))
                {
                    return;
                }

                comandoBtnConfiguracaoDePulsos = value;
                OnPropertyChanged(nameof(ComandoBtnConfiguracaoDePulsos));
            }
        }

        public SynchronizedCommand ComandoBtnConfigurarEnderecoDisco
        {
            get => comandoBtnConfigurarEnderecoDisco;

            set
            {
                if (Equals(comandoBtnConfigurarEnderecoDisco, value))
                {
                    return;
                }

                comandoBtnConfigurarEnderecoDisco = value;
                OnPropertyChanged(nameof(ComandoBtnConfigurarEnderecoDisco));
            }
        }

        /// <summary>
        /// ComandoBtnConfiguracaoAvancada runs TaskBtnConfiguracaoAvancada, which pushes the
        /// MotorConfiguracaoAvancada presenter.
        /// </summary>
        public SynchronizedCommand ComandoBtnConfiguracaoAvancada
        {
            get => comandoBtnConfiguracaoAvancada;

            set
            {
                if (Equals(comandoBtnConfiguracaoAvancada, value))
                {
                    return;
                }

                comandoBtnConfiguracaoAvancada = value;
                OnPropertyChanged(nameof(ComandoBtnConfiguracaoAvancada));
            }
        }

        public SynchronizedCommand ComandoBtnEnderecoDaEletronicaProduto
        {
            get => comandoBtnEnderecoDaEletronicaProduto;

            set
            {
                if (Equals(comandoBtnEnderecoDaEletronicaProduto, value))
                {
                    return;
                }

                comandoBtnEnderecoDaEletronicaProduto = value;
                OnPropertyChanged(nameof(ComandoBtnEnderecoDaEletronicaProduto));
            }
        }

        public SynchronizedCommand ComandoBtnControleDiscoDistribuicao
        {
            get => comandoBtnControleDiscoDistribuicao;

            set
            {
                if (Equals(comandoBtnControleDiscoDistribuicao, value))
                {
                    return;
                }

                comandoBtnControleDiscoDistribuicao = value;
                OnPropertyChanged(nameof(ComandoBtnControleDiscoDistribuicao));
            }
        }

        public SynchronizedCommand ComandoBtnTesteCalibracaoSecao
        {
            get => comandoBtnTesteCalibracaoSecao;

            set
            {
                if (Equals(comandoBtnTesteCalibracaoSecao, value))
                {
                    return;
                }

                comandoBtnTesteCalibracaoSecao = value;
                OnPropertyChanged(nameof(ComandoBtnTesteCalibracaoSecao));
            }
        }

        public SynchronizedCommand ComandoBtnTesteRpmMaximo
        {
            get => comandoBtnTesteRpmMaximo;

            set
            {
                if (Equals(comandoBtnTesteRpmMaximo, value))
                {
                    return;
                }

                comandoBtnTesteRpmMaximo = value;
                OnPropertyChanged(nameof(ComandoBtnTesteRpmMaximo));
            }
        }

        /// <summary>
        /// ComandoBtnAvaliarCalibracaoProduto forwards Produto before pushing, unlike the section
        /// evaluation command below it.
        /// </summary>
        public SynchronizedCommand ComandoBtnAvaliarCalibracaoProduto
        {
            get => comandoBtnAvaliarCalibracaoProduto;

            set
            {
                if (Equals(comandoBtnAvaliarCalibracaoProduto, value))
                {
                    return;
                }

                comandoBtnAvaliarCalibracaoProduto = value;
                OnPropertyChanged(nameof(ComandoBtnAvaliarCalibracaoProduto));
            }
        }

        public SynchronizedCommand ComandoBtnConfigurarTanque
        {
            get => comandoBtnConfigurarTanque;

            set
            {
                if (Equals(comandoBtnConfigurarTanque, value))
                {
                    return;
                }

                comandoBtnConfigurarTanque = value;
                OnPropertyChanged(nameof(ComandoBtnConfigurarTanque));
            }
        }

        public SynchronizedCommand ComandoBtnAvaliarCalibracaoSecao
        {
            get => comandoBtnAvaliarCalibracaoSecao;

            set
            {
                if (Equals(comandoBtnAvaliarCalibracaoSecao, value))
                {
                    return;
                }

                comandoBtnAvaliarCalibracaoSecao = value;
                OnPropertyChanged(nameof(ComandoBtnAvaliarCalibracaoSecao));
            }
        }

        /// <summary>
        /// ComandoBtnConfigurarEnderecoSensorTrabalho pushes the
        /// ConfiguracaoEnderecoSensorDeTrabalho presenter without forwarding Produto.
        /// </summary>
        public SynchronizedCommand ComandoBtnConfigurarEnderecoSensorTrabalho
        {
            get => comandoBtnConfigurarEnderecoSensorTrabalho;

            set
            {
                if (Equals(comandoBtnConfigurarEnderecoSensorTrabalho, value))
                {
                    return;
                }

                comandoBtnConfigurarEnderecoSensorTrabalho = value;
                OnPropertyChanged(nameof(ComandoBtnConfigurarEnderecoSensorTrabalho));
            }
        }

        public SynchronizedCommand ComandoBtnEncherTanque
        {
            get => comandoBtnEncherTanque;

            set
            {
                if (Equals(comandoBtnEncherTanque, value))
                {
                    return;
                }

                comandoBtnEncherTanque = value;
                OnPropertyChanged(nameof(ComandoBtnEncherTanque));
            }
        }

        /// <summary>
        /// Commands are released first, read through their properties, which only return the
        /// backing fields. The presenter fields are released after them.
        /// </summary>
        public void Dispose()
        {
            // The flag is set before any release. A second call returns here, even if the first
            // call threw partway through the sequence.
            if (disposed) return;
            disposed = true;

            // ?. skips a command that was replaced with null through its setter.
            ComandoBtnAvaliarCalibracaoProduto?.Dispose();
            ComandoBtnAvaliarCalibracaoSecao?.Dispose();
            ComandoBtnConfiguracaoAvancada?.Dispose();
            ComandoBtnConfiguracaoDeControle?.Dispose();
            ComandoBtnConfiguracaoDeEndereco?.Dispose();
            ComandoBtnConfiguracaoDePulsos?.Dispose();
            ComandoBtnConfigurarEnderecoDisco?.Dispose();
            ComandoBtnConfigurarEnderecoSensorTrabalho?.Dispose();
            ComandoBtnConfigurarTanque?.Dispose();
            ComandoBtnControleDiscoDistribuicao?.Dispose();
            ComandoBtnEncherTanque?.Dispose();
            ComandoBtnEnderecoDaEletronicaProduto?.Dispose();
            ComandoBtnFaixaDeErro?.Dispose();
            ComandoBtnInerciaDoCorteDeSecao?.Dispose();
            ComandoBtnTesteCalibracaoSecao?.Dispose();
            ComandoBtnTesteRpmMaximo?.Dispose();
            // These are fields, not the lazy properties. Reading a property here would call the
            // factory for a never-opened screen only to dispose the new presenter at once. ?.
            // skips each presenter that was never created.
            testeDeCalibracaoSecao?.Dispose();
            testeRpmMaximo?.Dispose();
            avaliarCalibracaoSecao?.Dispose();
            configuracaoEnderecoDisco?.Dispose();
            configuracaoDeControle?.Dispose();
            configuracaoDePulsos?.Dispose();
            configuracaoDeEndereco?.Dispose();
            faixaDeErroDaDose?.Dispose();
            inerciaDoCorteDeSecao?.Dispose();
            enderecoDaEletronicaProduto?.Dispose();
            configurarControleDoDiscoDistribuicao?.Dispose();
            configurarTanqueProduto?.Dispose();
            configuracaoEnderecoSensorDeTrabalho?.Dispose();
            encherTanque?.Dispose();
            motorConfiguracaoAvancada?.Dispose();
            avaliarCalibracaoProduto?.Dispose();
            }

        /// <summary>
        /// No setup is done: the Void input is ignored and an already completed task is returned.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// No teardown happens when the run finishes. Cached presenters stay in their fields until
        /// Dispose.
        /// </summary>
        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// This pushes without copying Produto. The first press creates the presenter through the
        /// lazy getter, and later presses push the same instance again.
        /// </summary>
        private async Task TaskBtnConfigurarEnderecoDisco()
        {
            await NavigationController.PushAsync<ConfiguracaoEnderecoDiscoViewModel>(ConfiguracaoEnderecoDisco).WithSync();
        }

        /// <summary>
        /// Produto is written before the push so the screen already holds the value when it opens.
        /// Both statements read the same lazy property, so the value goes into the very presenter
        /// that is pushed, which is created here on the first press.
        /// </summary>
        private async Task TaskBtnConfiguracaoDeControle()
        {
            ConfiguracaoDeControle.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<ConfiguracaoDeControleViewModel>(ConfiguracaoDeControle).WithSync();
        }

        private async Task TaskBtnConfiguracaoDePulsos()
        {
            // Same order as the control screen: copy Produto, then push. With Produto still at its
            // default, the pulse screen receives 10.
            ConfiguracaoDePulsos.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<ConfiguracaoDePulsosViewModel>(ConfiguracaoDePulsos).WithSync();
        }

        private async Task TaskBtnConfiguracaoDeEndereco()
        {
            // The address screen also receives Produto just before it is pushed.
            ConfiguracaoDeEndereco.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<ConfiguracaoDeEnderecoViewModel>(ConfiguracaoDeEndereco).WithSync();
        }

        private async Task TaskBtnFaixaDeErro()
        {
            // The dose error range screen also receives Produto just before it is pushed.
            FaixaDeErroDaDose.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<FaixaDeErroDaDoseViewModel>(FaixaDeErroDaDose).WithSync();
        }

        private async Task TaskBtnInerciaDoCorteDeSecao()
        {
            // The section-cut inertia screen receives Produto before it is pushed. If the menu's
            // Produto changed since the last visit, the cached screen is updated here.
            InerciaDoCorteDeSecao.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<InerciaDoCorteDeSecaoViewModel>(InerciaDoCorteDeSecao).WithSync();
        }

        private async Task TaskBtnEnderecoDaEletronicaProduto()
        {
            // This pushes without forwarding Produto.
            await NavigationController.PushAsync<EnderecoDaEletronicaProdutoViewModel>(EnderecoDaEletronicaProduto)
                .WithSync();
        }

        private async Task TaskBtnControleDiscoDistribuicao()
        {
            // This pushes the distribution-disc control presenter without forwarding Produto.
            await NavigationController.PushAsync<ConfigurarControleDoDiscoDistribuicaoViewModel>(
                ConfigurarControleDoDiscoDistribuicao).WithSync();
        }

        private async Task TaskBtnTesteCalibracaoSecao()
        {
            // The section calibration test is pushed without Produto, reusing the cached presenter
            // on later presses.
            await NavigationController.PushAsync<TesteDeCalibracaoSecaoViewModel>(TesteDeCalibracaoSecao).WithSync();
        }

        private async Task TaskBtnTesteRpmMaximo()
        {
            // The RPM test is pushed without Produto. The command's name uses TesteRpmMaximo while
            // the presenter type is TesteDeRpmMaximoSecao.
            await NavigationController.PushAsync<TesteDeRpmMaximoSecaoViewModel>(TesteRpmMaximo).WithSync();
        }

        private async Task TaskBtnAvaliarCalibracaoSecao()
        {
            // Section evaluation is pushed without Produto, unlike the product evaluation pushed
            // by TaskBtnAvaliarCalibracaoProduto.
            await NavigationController.PushAsync<AvaliarCalibracaoSecaoViewModel>(AvaliarCalibracaoSecao)
                .WithSync();
        }

        private async Task TaskBtnConfigurarTanque()
        {
            // The tank configuration screen receives Produto before it is pushed.
            ConfigurarTanqueProduto.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<ConfigurarTanqueProdutoViewModel>(ConfigurarTanqueProduto).WithSync();
        }

        private async Task TaskBtnConfigurarEnderecoSensorTrabalho()
        {
            // This pushes without forwarding Produto.
            await NavigationController.PushAsync<ConfiguracaoEnderecoSensorDeTrabalhoViewModel>(
                ConfiguracaoEnderecoSensorDeTrabalho).WithSync();
        }
        
        private async Task TaskBtnEncherTanque()
        {
            // The tank-fill screen is pushed without Produto. TankCurrent is not passed to it from
            // here either.
            await NavigationController.PushAsync<EncherTanqueViewModel>(EncherTanque).WithSync();
        }

        private async Task TaskBtnConfiguracaoAvancada()
        {
            // The advanced motor configuration screen receives Produto, then it is pushed. The
            // first press creates it through MotorConfiguracaoAvancada.
            MotorConfiguracaoAvancada.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<MotorConfiguracaoAvancadaPopUpViewModel>(MotorConfiguracaoAvancada).WithSync();
        }

        private async Task TaskBtnAvaliarCalibracaoProduto()
        {
            // The product evaluation screen receives Produto before it is pushed. It is the last
            // of the eight screens that get the value this way.
            AvaliarCalibracaoProduto.ModeloApresentacao.Produto = Produto;
            await NavigationController.PushAsync<AvaliarCalibracaoProdutoViewModel>(AvaliarCalibracaoProduto).WithSync();
        }

    }
}
