/*
 * Assembles this application's core dependency container out of two nested builders, one for local
 * services and one for view models. The outer builder hands its base a lazily produced sequence of
 * those two sub-builders. Each sub-builder hands the same base type its own lazily produced list
 * of registrations, passed through WithAbstractions first. No state is shared between them, and
 * the only coupling is the order of the sequences. Every registration in the file is made by
 * calling CreateSingleton on one concrete or closed generic type, and the calls are grouped by
 * screen area.
 */
using System.Collections.Generic;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.Menu;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilNenhum;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilSimulado;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Workers;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo.Configuracao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo.Configuracao.Secao;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.InversaoDependencia
{
    /// <summary>
    /// Has no members of its own apart from the constructor and the two nested builders. All of its
    /// content comes from the sequence it passes to the ImmutableContainerBuilder constructor.
    /// </summary>
    public class FertilCoreContainerBuilder : ImmutableContainerBuilder
    {
        /// <summary>
        /// The builder list has to come from a static method, because a constructor initializer
        /// runs before the instance exists and cannot call instance members. Each new
        /// FertilCoreContainerBuilder calls GetBuilders again, so it gets a fresh iterator, and
        /// that iterator creates fresh sub-builder instances when it is enumerated.
        /// </summary>
        public FertilCoreContainerBuilder() : base(GetBuilders())
        {
        }

        /// <summary>
        /// This is an iterator method, so nothing in its body runs until the base type enumerates
        /// the result. The two sub-builders are built at that moment in the order listed, services
        /// first and view models second. If the sequence were enumerated twice, both sub-builders
        /// would be constructed twice.
        /// </summary>
        private static IEnumerable<ContainerBuilder> GetBuilders()
        {
            yield return new LocalServiceContainerBuilder();
            yield return new ViewModelContainerBuilder();
        }

        #region Services

        /// <summary>
        /// Private and sealed, so only the enclosing builder can create it. It contributes the
        /// service-level registrations, which are kept apart from the view models.
        /// </summary>
        private sealed class LocalServiceContainerBuilder : ImmutableContainerBuilder
        {
            /// <summary>
            /// WithAbstractions is applied to the whole registration sequence before the base
            /// constructor sees it. Which extra entries or mappings it adds is decided by that
            /// extension, not by this class.
            /// </summary>
            public LocalServiceContainerBuilder() : base(GetContainerRegistrations().WithAbstractions())
            {
            }

            /// <summary>
            /// Lazy iterator with two yields. Adding a service means adding a yield line here,
            /// because a type that is not yielded is not among this builder's registrations.
            /// </summary>
            private static IEnumerable<ContainerRegistration> GetContainerRegistrations()
            {
                yield return CreateSingleton<ServicoRelogio>();
                yield return CreateSingleton<ServicoTrator>();
            }
        }

        #endregion Services

        #region ViewModels

        /// <summary>
        /// Holds every presentation-side registration, which covers configuration, information,
        /// test, evaluation, pop-up, menu, per-module content and configuration presentation
        /// models.
        /// </summary>
        private sealed class ViewModelContainerBuilder : ImmutableContainerBuilder
        {
            /// <summary>
            /// Follows the same pattern as the service builder: a static iterator goes through
            /// WithAbstractions and then into the base constructor.
            /// </summary>
            public ViewModelContainerBuilder() : base(GetContainerRegistrations().WithAbstractions())
            {
            }

            /// <summary>
            /// The sequence order matches source order, and the regions only group lines visually
            /// without changing that order. A view model missing from this list is not registered
            /// by this builder, so any new screen model needs its own yield line here.
            /// </summary>
            private static IEnumerable<ContainerRegistration> GetContainerRegistrations()
            {
                // The main presentation model and the application model come first, ahead of the
                // screen-specific entries.
                yield return CreateSingleton<ModeloApresentacaoPrincipal>();
                yield return CreateSingleton<ModeloAplicativo>();

                #region Confiuração

                yield return CreateSingleton<ConfigurarAntenaViewModel>();
                yield return CreateSingleton<ConfiguracaoAplicativoViewModel>();
                yield return CreateSingleton<ConfigurarSensorDeTrabalhoViewModel>();
                yield return CreateSingleton<ConfigurarVelocidadeDeTrabalhoViewModel>();
                yield return CreateSingleton<ConfigurarTanqueProdutoViewModel>();
                yield return CreateSingleton<FaixaDeErroDaDoseViewModel>();
                yield return CreateSingleton<ConfiguracaoDeInstalacaoViewModel>();
                yield return CreateSingleton<ConfiguracaoDeControleViewModel>();
                yield return CreateSingleton<ConfiguracaoDeEnderecoViewModel>();
                yield return CreateSingleton<ConfiguracaoDePulsosViewModel>();
                yield return CreateSingleton<ConfigurarProdutoViewModel>();
                yield return CreateSingleton<ConfigurarSecaoViewModel>();
                yield return CreateSingleton<ConfiguracaoEnderecoDiscoViewModel>();
                yield return CreateSingleton<ConfiguracaoEnderecoSensorDeTrabalhoViewModel>();
                yield return CreateSingleton<ConfigurarControleDoDiscoDistribuicaoViewModel>();
                yield return CreateSingleton<EstimarVazaoOleoViewModel>();
                yield return CreateSingleton<EncherTanqueViewModel>();
                yield return CreateSingleton<DoseViewModel>();
                yield return CreateSingleton<AlarmeViewModel>();

                // This generic view model is closed with object for both type arguments, so the
                // registration names exactly that closed type. Any other closing of it does not
                // appear in this list.
                yield return CreateSingleton<TamanhoDasSecoesViewModel<object, object>>();

                // Closed with object and object in the same way, so only that one closing is
                // listed here.
                yield return CreateSingleton<DistanciaEntreGpsAplicacaoViewModel<object, object>>();

                yield return CreateSingleton<InerciaDoCorteDeSecaoViewModel>();
                #endregion Confiuração

                #region Informação

                // The information area lists vehicle, system, electronics address and GPS view
                // models, one registration each.
                yield return CreateSingleton<ConfiguracaoAvancadaVeiculoViewModel>();
                yield return CreateSingleton<InformacaoDoSistemaViewModel>();
                yield return CreateSingleton<EnderecoDaEletronicaProdutoViewModel>();
                yield return CreateSingleton<EnderecoDaEletronicaDiscoViewModel>();
                yield return CreateSingleton<EnderecoDaEletronicaSensorDeTrabalhoViewModel>();
                yield return CreateSingleton<InformacaoDoGpsViewModel>();
                #endregion Informação

                #region Teste

                // The test and evaluation screens for sections each get a single registration.
                yield return CreateSingleton<TesteDeCalibracaoSecaoViewModel>();
                yield return CreateSingleton<TesteDeRpmMaximoSecaoViewModel>();
                #endregion Teste

                #region Avaliação

                yield return CreateSingleton<AvaliarCalibracaoSecaoViewModel>();
                #endregion Avaliação

                #region PopUp

                // The pop-up group also includes AvaliarCalibracaoProdutoViewModel, even though
                // its namespace group differs from the one for section evaluation.
                yield return CreateSingleton<MenusInterativosDoPopUp>();
                yield return CreateSingleton<PaginaListaDeLinhasRetaPopUpViewModel>();
                yield return CreateSingleton<PaginaListaDeLinhasCurvaPopUpViewModel>();
                yield return CreateSingleton<AvisoDeVelocidadeTrabalhoPopUpViewModel>();
                yield return CreateSingleton<MotorConfiguracaoAvancadaPopUpViewModel>();
                yield return CreateSingleton<AvaliarCalibracaoProdutoViewModel>();
                #endregion PopUp

                #region Menu

                // Twelve menu variants are registered side by side, and each combination of disk,
                // motor count, section count, and dose or rate is its own type.
                yield return CreateSingleton<MenuComCorteUmDiscoUmMotorViewModel>();
                yield return CreateSingleton<MenuComCorteUmMotorViewModel>();
                yield return CreateSingleton<MenuComDiscoDoisMotorViewModel>();
                yield return CreateSingleton<MenuComDoisMotorViewModel>();
                yield return CreateSingleton<MenuComMotorETestesViewModel>();
                yield return CreateSingleton<MenuComUmDiscoUmMotorViewModel>();
                yield return CreateSingleton<MenuOperacaoComDiscoComQuatroSecaoDoseViewModel>();
                yield return CreateSingleton<MenuOperacaoComDiscoComQuatroSecaoTaxaViewModel>();
                yield return CreateSingleton<MenuOperacaoComDiscoSemSecaoViewModel>();
                yield return CreateSingleton<MenuOperacaoSemDiscoComDuasSecaoDoseViewModel>();
                yield return CreateSingleton<MenuOperacaoSemDiscoComDuasSecaoTaxaViewModel>();
                yield return CreateSingleton<MenuOperacaoSemDiscoSemSecaoViewModel>();
                #endregion Menu

                #region ModuloFertilNenhum

                // Each of the five module groups that start here has the same shape: four
                // central-content view models (navigation, configuration, operation, report)
                // followed by a Seletor type. A new module keeps that five-entry shape.
                yield return CreateSingleton<ConteudoCentralNavegacaoFertilNenhumViewModel>();
                yield return CreateSingleton<ConteudoCentralConfiguracaoFertilNenhumViewModel>();
                yield return CreateSingleton<ConteudoCentralOperacaoFertilNenhumViewModel>();
                yield return CreateSingleton<ConteudoCentralRelatorioFertilNenhumViewModel>();
                yield return CreateSingleton<SeletorFertilNenhum>();
                #endregion ModuloFertilNenhum

                #region ModuloFertilSimulado

                // Simulated module, in the same five-entry shape as the group above.
                yield return CreateSingleton<ConteudoCentralNavegacaoFertilSimuladoViewModel>();
                yield return CreateSingleton<ConteudoCentralConfiguracaoFertilSimuladoViewModel>();
                yield return CreateSingleton<ConteudoCentralOperacaoFertilSimuladoViewModel>();
                yield return CreateSingleton<ConteudoCentralRelatorioFertilSimuladoViewModel>();
                yield return CreateSingleton<SeletorFertilSimulado>();
                #endregion ModuloFertilSimulado

                #region ModuloFertilMotorEletrico

                // Electric-motor module, in the same five-entry shape.
                yield return CreateSingleton<ConteudoCentralNavegacaoFertilMotorEletricoViewModel>();
                yield return CreateSingleton<ConteudoCentralConfiguracaoFertilMotorEletricoViewModel>();
                yield return CreateSingleton<ConteudoCentralOperacaoFertilMotorEletricoViewModel>();
                yield return CreateSingleton<ConteudoCentralRelatorioFertilMotorEletricoViewModel>();
                yield return CreateSingleton<SeletorFertilMotorEletrico>();
                #endregion ModuloFertilMotorEletrico

                #region ModuloFertilMotorHidraulico

                // Hydraulic-motor module, in the same five-entry shape.
                yield return CreateSingleton<ConteudoCentralNavegacaoFertilMotorHidraulicoViewModel>();
                yield return CreateSingleton<ConteudoCentralConfiguracaoFertilMotorHidraulicoViewModel>();
                yield return CreateSingleton<ConteudoCentralOperacaoFertilMotorHidraulicoViewModel>();
                yield return CreateSingleton<ConteudoCentralRelatorioFertilMotorHidraulicoViewModel>();
                yield return CreateSingleton<SeletorFertilMotorHidraulico>();

                #endregion ModuloFertilMotorHidraulico

                #region ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia

                // Module named for hydraulic motor with no spraying and a guide vehicle, in the
                // same five-entry shape.
                yield return CreateSingleton<ConteudoCentralNavegacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel>();
                yield return CreateSingleton<ConteudoCentralConfiguracaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel>();
                yield return CreateSingleton<ConteudoCentralOperacaoFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel>();
                yield return CreateSingleton<ConteudoCentralRelatorioFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel>();
                yield return CreateSingleton<SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia>();
                #endregion ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia

                #region ModeloAplicacaoConfiguracaoFertil

                // ModeloApresentacaoConfiguracaoFertil is registered once for each controller
                // model, six closings in total. Because each closed generic is a distinct type,
                // supporting another controller needs its own line.
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorEletrico>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulico>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilNenhum>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoFertil<ModeloAplicacaoControladorFertilSimulado>>();
                #endregion ModeloAplicacaoConfiguracaoFertil


                #region ModeloAplicacaoConfiguracaoVeiculo

                // The vehicle configuration presentation model is closed over two controller
                // models, the guide one and the "Nenhum" one, so there are two separate
                // registrations.
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoGuia>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoVeiculo<ModeloAplicacaoControladorVeiculoNenhum>>();
                #endregion ModeloAplicacaoConfiguracaoVeiculo

                #region ModeloAplicacaoConfiguracaoPulverizacao

                // The spraying configuration presentation model has six closings, one per
                // controller model listed, and each is a separate registration.
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoNenhum>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoSimulado>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteH>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistor>>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoPulverizacao<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>>();
                #endregion ModeloAplicacaoConfiguracaoPulverizacao

                #region ModeloAplicacaoConfiguracaoVeiculo

                // These configuration presentation models are not generic, so each one takes a
                // single registration.
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoGps>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoBarraDeLuz>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoImplemento>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoSecao>();
                yield return CreateSingleton<ModeloApresentacaoConfiguracaoSecaoListaSecao>();
                #endregion ModeloAplicacaoConfiguracaoVeiculo

                #region ModeloAplicacaoConfiguracaoBarraDeLuz

                // The last registration in the sequence is the antenna displacement presentation
                // model.
                yield return CreateSingleton<ModeloApresentacaoDeslocamentoAntena>();
                #endregion ModeloAplicacaoConfiguracaoBarraDeLuz
            }
        }

        #endregion ViewModels
    }
}
