// Stand-in for the framework's presenter: the handle by which a screen model is put on the navigation stack.
namespace Solribex.Presentation.View.UseCase
{
    public class PresenterBase<TModel, TInput, TResult>
        where TModel : PresentationModelBase<TInput, TResult>
    {
        public PresenterBase(TModel modeloApresentacao)
        {
            ModeloApresentacao = modeloApresentacao;
        }

        public TModel ModeloApresentacao { get; }
    }
}
