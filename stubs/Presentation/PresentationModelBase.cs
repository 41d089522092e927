// Stand-in for the framework's presentation model: a screen that is run with an input and finishes with a result.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Solribex.Presentation.View.UseCase
{
    public abstract class PresentationModelBase<TInput, TResult> : INotifyPropertyChanged, IDisposable
    {
        private TaskCompletionSource<TResult> execucao;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual Task OnRunStarting(TInput input) => Task.CompletedTask;

        protected virtual Task OnRunFinishing() => Task.CompletedTask;

        /// <summary>Starts the screen; the task ends with the screen's result.</summary>
        public async Task<TResult> RunAsync(TInput input)
        {
            var atual = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            execucao = atual;
            await OnRunStarting(input);
            return await atual.Task;
        }

        protected async Task<bool> Finish(TResult result)
        {
            var atual = execucao;
            if (atual == null || atual.Task.IsCompleted)
                return false;
            await OnRunFinishing();
            return atual.TrySetResult(result);
        }

        internal Task<bool> FinishFromNavigation(TResult result) => Finish(result);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
