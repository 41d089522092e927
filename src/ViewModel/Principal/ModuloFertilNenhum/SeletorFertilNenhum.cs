/*
 * Selector for this mode's root screen. It builds four main-content view models that each receive
 * this selector, lists them in ConteudosPrincipais in the order operation, navigation,
 * configuration, report, and switches ConteudoAtual and EnumTelaRoot together through four
 * commands. The constructor ends by selecting the operation screen, so ConteudoAtual is not null
 * once construction returns. The back command asks for confirmation and, on Yes, runs
 * ComandoFinalizar before popping this selector from navigation. The controllers, factories and
 * services go to the FertilNenhum base class.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilNenhum
{
    public class SeletorFertilNenhum : FertilNenhum, ISeletorModeloApresentacaoFertil
    {
        /// <summary>
        /// The four content view models are created once and kept; switching screens only changes
        /// which one is current, so each keeps its state between visits.
        /// </summary>
        private readonly ConteudoCentralOperacaoFertilNenhumViewModel operacaoNenhum;
        private readonly ConteudoCentralNavegacaoFertilNenhumViewModel navegacaoNenhum;
        private readonly ConteudoCentralConfiguracaoFertilNenhumViewModel configuracaoNenhum;
        private readonly ConteudoCentralRelatorioFertilNenhumViewModel relatorioNenhum;

        /// <summary>
        /// Null until the constructor's final call to TaskExibirOperacao.
        /// </summary>
        private IModeloApresentacaoConteudoPrincipal conteudoAtual;
        private EnumTelaRoot enumTelaRoot;

        public SeletorFertilNenhum(
            Bus bus,
            MessageDialog messageDialog,
            SynchronizationContext synchronizationContext,
            NavigationController navigationController,
            ModeloAplicacaoControladorFertilNenhum fertil,
            ModeloAplicacaoControladorPulverizacaoNenhum pulverizacao,
            ModeloAplicacaoControladorVeiculoNenhum veiculo,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoFertil,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoPulverizacao,
            Factory<PresenterBase<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>, IdentidadeDispositivoControlando, Void>> fabricaConfiguracaoVeiculo)
            : base(bus, messageDialog, synchronizationContext, navigationController, fertil, pulverizacao, veiculo, fabricaConfiguracaoFertil,
                fabricaConfiguracaoPulverizacao, fabricaConfiguracaoVeiculo)
        {
            // Each child receives this selector while its own constructor is still running. The
            // base constructor has finished, but ConteudosPrincipais and the five commands here
            // are still null, so a child must not use them while it is being built.
            operacaoNenhum = new ConteudoCentralOperacaoFertilNenhumViewModel(this);
            navegacaoNenhum = new ConteudoCentralNavegacaoFertilNenhumViewModel(this);
            configuracaoNenhum = new ConteudoCentralConfiguracaoFertilNenhumViewModel(this);
            relatorioNenhum = new ConteudoCentralRelatorioFertilNenhumViewModel(this);
            // The collection order is operation, navigation, configuration, report; only these
            // four instances are added here.
            ConteudosPrincipais =
                new ObservableCollection<IModeloApresentacaoConteudoPrincipal>
                {
                    operacaoNenhum,
                    navegacaoNenhum,
                    configuracaoNenhum,
                    relatorioNenhum
                };

            ExibirConfiguracao = new SynchronizedCommand(TaskExibirConfiguracao);
            ExibirNavegacao = new SynchronizedCommand(TaskExibirNavegacao);
            ExibirOperacao = new SynchronizedCommand(TaskExibirOperacao);
            ExibirRelatorio = new SynchronizedCommand(TaskExibirRelatorio);
            BotaoVoltarMenu = new SynchronizedCommand(TaskVoltar);
            // Called directly rather than through ExibirOperacao so the initial screen is set
            // synchronously before the constructor returns; the returned completed Task needs no
            // await.
            TaskExibirOperacao();
        }

        public IModeloApresentacaoConteudoPrincipal ConteudoAtual
        {
            get => conteudoAtual;
            set
            {
                // Re-selecting the screen that is already current raises no notification.
                if (Equals(conteudoAtual, value)) return;
                conteudoAtual = value;
                OnPropertyChanged(nameof(ConteudoAtual));
            }
        }

        public ObservableCollection<IModeloApresentacaoConteudoPrincipal> ConteudosPrincipais { get; }

        public EnumTelaRoot EnumTelaRoot
        {
            get => enumTelaRoot;
            set
            {
                if (enumTelaRoot == value) return;
                enumTelaRoot = value;
                OnPropertyChanged(nameof(EnumTelaRoot));
            }
        }

        public ICommand ExibirOperacao { get; }

        public ICommand ExibirRelatorio { get; }

        public ICommand ExibirConfiguracao { get; }

        public ICommand ExibirNavegacao { get; }

        public ICommand BotaoVoltarMenu { get; }

        /// <summary>
        /// EnumTelaRoot is set before ConteudoAtual in all four methods, so a listener reacting to
        /// ConteudoAtual already sees the matching EnumTelaRoot.
        /// </summary>
        private Task TaskExibirOperacao()
        {
            EnumTelaRoot = EnumTelaRoot.Operacao;
            ConteudoAtual = operacaoNenhum;
            return Task.CompletedTask;
        }

        private Task TaskExibirRelatorio()
        {
            EnumTelaRoot = EnumTelaRoot.Relatorio;
            ConteudoAtual = relatorioNenhum;
            return Task.CompletedTask;
        }

        private Task TaskExibirConfiguracao()
        {
            EnumTelaRoot = EnumTelaRoot.Configuracao;
            ConteudoAtual = configuracaoNenhum;
            return Task.CompletedTask;
        }

        private Task TaskExibirNavegacao()
        {
            EnumTelaRoot = EnumTelaRoot.Navegacao;
            ConteudoAtual = navegacaoNenhum;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Any answer other than Yes leaves the screen untouched. On Yes, ComandoFinalizar runs
        /// with a null parameter first, and only then is this selector popped from the
        /// NavigationController.
        /// </summary>
        private async Task TaskVoltar()
        {
            var messageDialogResult = await MessageDialog.ShowQuestionAsync("Deseja sair da aplicação?").WithSync();

            if (messageDialogResult == MessageDialogResult.Yes)
            {
                ComandoFinalizar.Execute(null);
                await NavigationController.PopAsync(this).WithSync();
            }
        }
    }
}
