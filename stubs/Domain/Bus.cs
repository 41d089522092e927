// Stand-in for the application's message bus: Send hands a message to the machine's handler for its type and
// returns that handler's answer; Publish hands an event to every handler registered for its type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Domain.Application.Messaging
{
    /// <summary>A message whose handler answers with a TResult.</summary>
    public interface IMessage<TResult>
    {
    }

    public class TransientEventMessageHandler<T>
    {
        public TransientEventMessageHandler(Func<T, CancellationToken, Task> handler)
        {
            Handler = handler;
        }

        public Func<T, CancellationToken, Task> Handler { get; }
    }

    public class Bus
    {
        private readonly Dictionary<Type, Func<object, Task<object>>> tratadores = new Dictionary<Type, Func<object, Task<object>>>();
        private readonly List<(Type Tipo, Func<object, CancellationToken, Task> Tratar)> eventos = new List<(Type, Func<object, CancellationToken, Task>)>();

        /// <summary>Sets the handler that answers messages of type TMessage.</summary>
        public void RegisterHandler<TMessage, TResult>(Func<TMessage, Task<TResult>> handler)
            where TMessage : IMessage<TResult>
        {
            lock (tratadores)
                tratadores[typeof(TMessage)] = async m => await handler((TMessage)m);
        }

        public async Task<TResult> Send<TResult>(IMessage<TResult> message)
        {
            Func<object, Task<object>> tratar;
            lock (tratadores)
                if (!tratadores.TryGetValue(message.GetType(), out tratar))
                    throw new InvalidOperationException($"No handler for {message.GetType().Name}");
            return (TResult)await tratar(message);
        }

        public async Task<Result<TEvent, TAvisos>> SendAndWaitEventIfZero<TAvisos, TEvent>(IMessage<TAvisos> message, Func<TEvent, bool> filter = null)
            where TAvisos : struct, Enum
        {
            var evento = new TaskCompletionSource<TEvent>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (RegisterEventHandler<TEvent>((e, _) =>
            {
                if (filter == null || filter(e))
                    evento.TrySetResult(e);
                return Task.CompletedTask;
            }))
            {
                TAvisos avisos = await Send(message);
                if (Convert.ToInt64(avisos) != 0)
                    return new Result<TEvent, TAvisos>(avisos);
                return new Result<TEvent, TAvisos>(await evento.Task);
            }
        }

        public IDisposable RegisterEventHandler<T>(Func<T, CancellationToken, Task> handler)
        {
            var registro = (typeof(T), (Func<object, CancellationToken, Task>)((e, c) => handler((T)e, c)));
            lock (eventos)
                eventos.Add(registro);
            return new Registro(() => { lock (eventos) eventos.Remove(registro); });
        }

        public IDisposable RegisterEventHandler<T>(TransientEventMessageHandler<T> handler)
            => RegisterEventHandler(handler.Handler);

        /// <summary>Hands the event to every handler registered for its type, one after the other.</summary>
        public async Task Publish<T>(T evento)
        {
            List<Func<object, CancellationToken, Task>> destinos;
            lock (eventos)
                destinos = eventos.Where(e => e.Tipo.IsInstanceOfType(evento)).Select(e => e.Tratar).ToList();
            foreach (var tratar in destinos)
                await tratar(evento, CancellationToken.None);
        }

        private sealed class Registro : IDisposable
        {
            private Action remover;

            public Registro(Action remover)
            {
                this.remover = remover;
            }

            public void Dispose()
            {
                remover?.Invoke();
                remover = null;
            }
        }
    }
}
