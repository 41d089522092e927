// Stand-in for the machine framework's fertiliser application: the root screen that opens the module whose
// fertiliser, sprayer and vehicle controllers are the ones the device has, and runs it with the device session.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil
{
    public abstract class AplicativoFertil<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13> : PresentationModelBase<SessaoDoDispositivo, Void>
        where T1 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T2 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T3 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T4 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T5 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T6 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T7 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T8 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T9 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T10 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T11 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T12 : PresentationModelBase<SessaoDoDispositivo, Void>
        where T13 : PresentationModelBase<SessaoDoDispositivo, Void>
    {
        private readonly Bus bus;
        private readonly MessageDialog messageDialog;
        private readonly (Type Modulo, Func<SessaoDoDispositivo, Task> Executar)[] modulos;

        protected AplicativoFertil(
            Bus bus,
            MessageDialog messageDialog,
            NavigationController navigationController,
            SynchronizationContext synchronizationContext,
            Factory<PresenterBase<T1, SessaoDoDispositivo, Void>> f1, Factory<PresenterBase<T2, SessaoDoDispositivo, Void>> f2,
            Factory<PresenterBase<T3, SessaoDoDispositivo, Void>> f3, Factory<PresenterBase<T4, SessaoDoDispositivo, Void>> f4,
            Factory<PresenterBase<T5, SessaoDoDispositivo, Void>> f5, Factory<PresenterBase<T6, SessaoDoDispositivo, Void>> f6,
            Factory<PresenterBase<T7, SessaoDoDispositivo, Void>> f7, Factory<PresenterBase<T8, SessaoDoDispositivo, Void>> f8,
            Factory<PresenterBase<T9, SessaoDoDispositivo, Void>> f9, Factory<PresenterBase<T10, SessaoDoDispositivo, Void>> f10,
            Factory<PresenterBase<T11, SessaoDoDispositivo, Void>> f11, Factory<PresenterBase<T12, SessaoDoDispositivo, Void>> f12,
            Factory<PresenterBase<T13, SessaoDoDispositivo, Void>> f13)
        {
            this.bus = bus;
            this.messageDialog = messageDialog;
            NavigationController = navigationController;
            SynchronizationContext = synchronizationContext;
            modulos = new[]
            {
                Modulo(f1), Modulo(f2), Modulo(f3), Modulo(f4), Modulo(f5), Modulo(f6), Modulo(f7),
                Modulo(f8), Modulo(f9), Modulo(f10), Modulo(f11), Modulo(f12), Modulo(f13),
            };
        }

        public NavigationController NavigationController { get; }

        public SynchronizationContext SynchronizationContext { get; }

        /// <summary>The module screen opened for this device.</summary>
        public object ModuloAtual { get; private set; }

        protected override async Task OnRunStarting(SessaoDoDispositivo input)
        {
            var configuracao = await bus.Send(new ObterConfiguracaoControladores(input.Identidade.IdentidadeDispositivo));
            var modulo = modulos.FirstOrDefault(m => Atende(m.Modulo, configuracao));
            if (modulo.Executar == null)
            {
                await messageDialog.ShowAsync($"Nenhum módulo para os controladores {configuracao.Fertil}/{configuracao.Pulverizacao}/{configuracao.Veiculo}", null, EventLevel.Error);
                return;
            }

            _ = modulo.Executar(input);
        }

        private (Type, Func<SessaoDoDispositivo, Task>) Modulo<T>(Factory<PresenterBase<T, SessaoDoDispositivo, Void>> fabrica)
            where T : PresentationModelBase<SessaoDoDispositivo, Void>
            => (typeof(T), sessao =>
            {
                var presenter = fabrica.Create();
                ModuloAtual = presenter.ModeloApresentacao;
                OnPropertyChanged(nameof(ModuloAtual));
                return NavigationController.PushAsync(presenter, sessao);
            });

        /// <summary>The module's controller models are the device's: ModeloAplicacaoControlador{Fertil|Pulverizacao|Veiculo}{kind}.</summary>
        private static bool Atende(Type modulo, ConfiguracaoControladores configuracao)
        {
            for (var tipo = modulo; tipo != null; tipo = tipo.BaseType)
            {
                if (!tipo.IsGenericType || tipo.GetGenericTypeDefinition() != typeof(FertilModulo<,,>))
                    continue;
                var controladores = tipo.GetGenericArguments();
                return controladores[0].Name == "ModeloAplicacaoControladorFertil" + configuracao.Fertil
                    && controladores[1].Name == "ModeloAplicacaoControladorPulverizacao" + configuracao.Pulverizacao
                    && controladores[2].Name == "ModeloAplicacaoControladorVeiculo" + configuracao.Veiculo;
            }

            return false;
        }
    }
}
