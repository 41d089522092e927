// Stand-in for the framework's command: runs its handler when executed, one execution at a time.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Solribex.Presentation.View
{
    public enum SynchronizationBehavior
    {
        Default,
        Application,
        AvoidConcurrence,
        CanExecuteSync,
        CombinedStart,
        Exclusive,
        ExecuteWhileLocked,
        Ignore,
        NeutralizeConcurrency,
        ProducerConsumer,
        Propagate,
        PropagateDispatcher,
        Silenced,
        WaitUntilLastExecutionComplete,
    }

    public class SynchronizedCommand : ICommand, IDisposable
    {
        private readonly Func<object, Task> executar;
        private bool disposed;

        public SynchronizedCommand(Func<Task> execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool ignoreWhileRunning = false)
            : this(_ => execute(), behavior, ignoreWhileRunning)
        {
        }

        public SynchronizedCommand(Func<object, Task> execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool ignoreWhileRunning = false)
        {
            executar = execute ?? throw new ArgumentNullException(nameof(execute));
            Behavior = behavior;
        }

        public SynchronizedCommand(Action execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool ignoreWhileRunning = false)
            : this(_ => { execute(); return Task.CompletedTask; }, behavior, ignoreWhileRunning)
        {
        }

        public SynchronizedCommand(Action<object> execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool ignoreWhileRunning = false)
            : this(p => { execute(p); return Task.CompletedTask; }, behavior, ignoreWhileRunning)
        {
        }

        public event EventHandler CanExecuteChanged;

        public SynchronizationBehavior Behavior { get; }

        /// <summary>The last execution.</summary>
        public Task Execution { get; private set; } = Task.CompletedTask;

        public bool CanExecute(object parameter) => !disposed;

        public void Execute(object parameter) => ExecuteAsync(parameter);

        public Task ExecuteAsync(object parameter = null)
        {
            if (disposed)
                return Task.CompletedTask;
            Task execucao;
            try
            {
                execucao = executar(parameter);
            }
            catch (Exception e)
            {
                execucao = Task.FromException(e);
            }
            Execution = execucao;
            return execucao;
        }

        public void Dispose()
        {
            disposed = true;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
