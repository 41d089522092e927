/*
 * Top-level fertilization presentation model that closes the generic AplicativoFertil base over
 * thirteen concrete selector and machine-configuration types and supplies one presenter factory
 * for each. The constructor forwards the bus, message dialog, navigation controller,
 * synchronization context and all thirteen factories to the base unchanged, then creates the back
 * command. BtnVoltar is the only member added here: the view binds to it, and executing it calls
 * PopAsync on the navigation controller with this model and no result value.
 */
using System.Windows;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View.UseCase;
using Solribex.Presentation.View;
using Solribex.Validation;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilNenhum;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilSimulado;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel
{
    /// <summary>
    /// The thirteen type arguments are positional. Each one lines up with the constructor's factory
    /// parameter in the same position, whose PresenterBase is generic over that type,
    /// SessaoDoDispositivo and Void.
    /// </summary>
    public sealed class ModeloApresentacaoPrincipal : AplicativoFertil<SeletorFertilNenhum,
                                                                       SeletorFertilMotorHidraulico,
                                                                       SeletorFertilMotorEletrico,
                                                                       SeletorFertilSimulado,
                                                                       SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia,
                                                                       FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia,
                                                                       FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum,
                                                                       FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia,
                                                                       FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum,
                                                                       FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia,
                                                                       FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum,
                                                                       FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia,
                                                                       FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum>
    {
        // Backing field for BtnVoltar; it is set in the constructor and changed afterwards only
        // through the property setter.
        private ICommand botaoVoltar;

        // Each factory builds a PresenterBase for one configuration type, with SessaoDoDispositivo
        // as input and Void as result. The list runs in the same order as the class's type
        // arguments: the four selector types first, then
        // SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia, then the eight Fertil types.
        public ModeloApresentacaoPrincipal(Bus bus,
                                           MessageDialog messageDialog,
                                           NavigationController navigationController,
                                           System.Threading.SynchronizationContext synchronizatonContext,
                                           Factory<PresenterBase<SeletorFertilNenhum, SessaoDoDispositivo, Void>> fabricaNenhum,
                                           Factory<PresenterBase<SeletorFertilMotorHidraulico, SessaoDoDispositivo, Void>> fabricaMotorHidraulico,
                                           Factory<PresenterBase<SeletorFertilMotorEletrico, SessaoDoDispositivo, Void>> fabricaMotorEletrico,
                                           Factory<PresenterBase<SeletorFertilSimulado, SessaoDoDispositivo, Void>> fabricaSimulado,
                                           Factory<PresenterBase<SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia,
                                           Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia,
                                           Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum,
                                           Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia,
                                           Factory<PresenterBase<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum,
                                           Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia,
                                           Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum,
                                           Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia,
                                           Factory<PresenterBase<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum, SessaoDoDispositivo, Void>> fabricaMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum)
          : base(bus,
                 messageDialog,
                 navigationController,
                 synchronizatonContext,
                 fabricaNenhum,
                 fabricaMotorHidraulico,
                 fabricaMotorEletrico,
                 fabricaSimulado,
                 fabricaMotorHidraulicoUmProdutoPulverizacaoNenhumVeiculoGuia,
                 fabricaMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia,
                 fabricaMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum,
                 fabricaMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia,
                 fabricaMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum,
                 fabricaMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia,
                 fabricaMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum,
                 fabricaMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia,
                 fabricaMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum)
        {
            // This runs after the base constructor, so the command exists once construction
            // finishes. It wraps TaskBtnVoltar, and because the field is still null here, the
            // setter raises a change notification for it.
            BtnVoltar = new SynchronizedCommand(TaskBtnVoltar, SynchronizationBehavior.Ignore, true);
        }

        // Command the view binds for going back.
        public ICommand BtnVoltar
        {
            get
            {
                return botaoVoltar;
            }
            set
            {
                // Static object.Equals accepts a null field, which is the case on the first
                // assignment from the constructor. An equal command is ignored without
                // notification.
                if (Equals(botaoVoltar, value))
                    return;
                botaoVoltar = value;
                OnPropertyChanged(nameof(BtnVoltar));
            }
        }

        // Declared async void, so the command invocation does not wait for PopAsync to finish. The
        // pop is requested with only this model and no result value.
        private async void TaskBtnVoltar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }
    }
}
