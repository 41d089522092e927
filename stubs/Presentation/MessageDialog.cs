// Stand-in for the terminal's message dialog: keeps what was shown; a question waits until the user answers it.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solribex.Presentation.View
{
    public enum EventLevel
    {
        Information,
        Warning,
        Error,
    }

    public enum MessageDialogResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
    }

    public class MessageDialog
    {
        private readonly List<string> mensagens = new List<string>();
        private TaskCompletionSource<MessageDialogResult> resposta;

        /// <summary>Every message shown, in order.</summary>
        public IReadOnlyList<string> Messages => mensagens;

        /// <summary>The question waiting for an answer, or null.</summary>
        public string PendingQuestion { get; private set; }

        public Task<MessageDialogResult> ShowAsync(string message, string title = null, EventLevel level = EventLevel.Information, MessageDialogResult button = MessageDialogResult.Ok)
        {
            lock (mensagens)
                mensagens.Add(Texto(message, title, level.ToString()));
            return Task.FromResult(button);
        }

        public Task<MessageDialogResult> ShowQuestionAsync(string message, string title = null, MessageDialogResult defaultResult = MessageDialogResult.Yes)
        {
            lock (mensagens)
            {
                PendingQuestion = Texto(message, title, "Question");
                mensagens.Add(PendingQuestion);
                resposta = new TaskCompletionSource<MessageDialogResult>(TaskCreationOptions.RunContinuationsAsynchronously);
                return resposta.Task;
            }
        }

        /// <summary>Answers the pending question.</summary>
        public bool Answer(MessageDialogResult result)
        {
            TaskCompletionSource<MessageDialogResult> atual;
            lock (mensagens)
            {
                atual = resposta;
                resposta = null;
                PendingQuestion = null;
            }
            return atual != null && atual.TrySetResult(result);
        }

        private static string Texto(string message, string title, string level)
            => string.IsNullOrEmpty(title) ? $"[{level}] {message}" : $"[{level}] {title}: {message}";
    }
}
