// Stand-in for the framework's presenter: the handle by which a screen model is put on the navigation stack.
using System;

namespace Solribex.Presentation.View.UseCase
{
    public class PresenterBase<TModel, TInput, TResult> : IDisposable
        where TModel : PresentationModelBase<TInput, TResult>
    {
        public PresenterBase(TModel modeloApresentacao)
        {
            ModeloApresentacao = modeloApresentacao;
        }

        public TModel ModeloApresentacao { get; }

        /// <summary>Releases the presenter; the model belongs to the container and stays.</summary>
        public void Dispose()
        {
        }
    }
}
