// Stand-in for the terminal's navigation: a stack of running screens; the host shows the one on top.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Presentation.View
{
    public enum NavigationAction
    {
        Push,
        PushModal,
        Present,
        Forward,
    }

    public static class LifecycleRunExtensions
    {
        public static Task<TResult> RunAsync<TModel, TResult>(this NavigationController navigationController, PresenterBase<TModel, Void, TResult> presenter, NavigationAction action)
            where TModel : PresentationModelBase<Void, TResult>
            => navigationController.RunAsync(presenter, Void.Value, action);
    }

    public class NavigationController
    {
        private readonly List<Entrada> pilha = new List<Entrada>();

        /// <summary>The screens on the stack, bottom first.</summary>
        public IReadOnlyList<object> Stack
        {
            get { lock (pilha) return pilha.Select(e => e.Modelo).ToList(); }
        }

        public object Top
        {
            get { lock (pilha) return pilha.Count == 0 ? null : pilha[pilha.Count - 1].Modelo; }
        }

        public Task<TResult> RunAsync<TModel, TInput, TResult>(PresenterBase<TModel, TInput, TResult> presenter, TInput input, NavigationAction action = NavigationAction.Push)
            where TModel : PresentationModelBase<TInput, TResult>
        {
            var modelo = presenter.ModeloApresentacao;
            var entrada = new Entrada(modelo, r => modelo.FinishFromNavigation(r is TResult t ? t : default));
            lock (pilha)
            {
                pilha.RemoveAll(e => ReferenceEquals(e.Modelo, modelo));
                pilha.Add(entrada);
            }
            return Executar(entrada, modelo.RunAsync(input));
        }

        public Task<Void> RunAsync<TModel>(PresenterBase<TModel, Void, Void> presenter, NavigationAction action = NavigationAction.Push)
            where TModel : PresentationModelBase<Void, Void>
            => RunAsync(presenter, Void.Value, action);

        public Task<TResult> PushAsync<TModel, TInput, TResult>(PresenterBase<TModel, TInput, TResult> presenter, TInput input)
            where TModel : PresentationModelBase<TInput, TResult>
            => RunAsync(presenter, input, NavigationAction.Push);

        public Task<Void> PushAsync<TModel>(PresenterBase<TModel, Void, Void> presenter)
            where TModel : PresentationModelBase<Void, Void>
            => RunAsync(presenter, Void.Value, NavigationAction.Push);

        /// <summary>Takes the screen on top off the stack; its model finishes when it calls Finish.</summary>
        public Task<bool> PopAsync()
        {
            Entrada topo;
            lock (pilha)
                topo = pilha.Count == 0 ? null : pilha[pilha.Count - 1];
            if (topo == null)
                return Task.FromResult(false);
            Remover(topo);
            return Task.FromResult(true);
        }

        public Task<bool> PopAsync<TInput>(PresentationModelBase<TInput, Void> model)
            => PopAsync<TInput, Void>(model, Void.Value);

        /// <summary>Closes the given screen (and any opened over it) with the result.</summary>
        public Task<bool> PopAsync<TInput, TResult>(PresentationModelBase<TInput, TResult> model, TResult result = default)
        {
            Entrada entrada;
            lock (pilha)
                entrada = pilha.LastOrDefault(e => ReferenceEquals(e.Modelo, model));
            return entrada == null ? model.FinishFromNavigation(result) : Fechar(entrada, result);
        }

        private async Task<bool> Fechar(Entrada entrada, object resultado)
        {
            List<Entrada> acima;
            lock (pilha)
                acima = pilha.Skip(pilha.IndexOf(entrada) + 1).Reverse().ToList();
            foreach (var e in acima)
                await e.Finalizar(null);
            Remover(entrada);
            return await entrada.Finalizar(resultado);
        }

        /// <summary>The screen leaves the stack when its run ends, before whoever awaits the run goes on.</summary>
        private async Task<TResult> Executar<TResult>(Entrada entrada, Task<TResult> execucao)
        {
            try
            {
                return await execucao;
            }
            finally
            {
                Remover(entrada);
            }
        }

        private void Remover(Entrada entrada)
        {
            lock (pilha)
                pilha.Remove(entrada);
        }

        private sealed class Entrada
        {
            private readonly Func<object, Task<bool>> finalizar;

            public Entrada(object modelo, Func<object, Task<bool>> finalizar)
            {
                Modelo = modelo;
                this.finalizar = finalizar;
            }

            public object Modelo { get; }

            public Task<bool> Finalizar(object resultado) => finalizar(resultado);
        }
    }
}
