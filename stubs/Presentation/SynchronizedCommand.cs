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

        public SynchronizedCommand(Func<Task> execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool reentrancyPrevention = false)
            : this(_ => execute(), behavior, reentrancyPrevention)
        {
        }

        public SynchronizedCommand(Func<object, Task> execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool reentrancyPrevention = false)
        {
            executar = execute ?? throw new ArgumentNullException(nameof(execute));
            ReentrancyPrevention = reentrancyPrevention;
        }

        public SynchronizedCommand(Action execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool reentrancyPrevention = false)
            : this(_ => { execute(); return Task.CompletedTask; }, behavior, reentrancyPrevention)
        {
        }

        public SynchronizedCommand(Action<object> execute, SynchronizationBehavior behavior = SynchronizationBehavior.Default, bool reentrancyPrevention = false)
            : this(p => { execute(p); return Task.CompletedTask; }, behavior, reentrancyPrevention)
        {
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>An execution asked for while another runs is ignored.</summary>
        public bool ReentrancyPrevention { get; }

        /// <summary>The last execution.</summary>
        public Task Execution { get; private set; } = Task.CompletedTask;

        public bool CanExecute(object parameter) => !disposed;

        public void Execute(object parameter) => ExecuteAsync(parameter);

        public Task ExecuteAsync(object parameter = null)
        {
            if (disposed || (ReentrancyPrevention && !Execution.IsCompleted))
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
