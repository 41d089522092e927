/*
 * Backs a pop-up with two bindable commands: a back command that removes this view model from the
 * navigation stack, and a confirm command whose task completes at once. The run hooks also
 * complete immediately, so opening the pop-up reads no input and closing it releases nothing.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
  using Presentation.View.UseCase;
  using System.Threading.Tasks;
  using System.Windows.Input;
  using Solribex.Framework.Aplicacao.Messaging;
  using Solribex.Presentation.View;

  public class AvisoDeVelocidadeTrabalhoPopUpViewModel : ModeloApresentacaoBase<Void, Void>
  {
    /// <summary>
    /// Both commands are created once in the constructor and exposed only as ICommand, so the view
    /// binds to them without depending on SynchronizedCommand.
    /// </summary>
    private readonly SynchronizedCommand comandoBtnConfirmar;
    private readonly SynchronizedCommand comandoBtnVoltar;

    public AvisoDeVelocidadeTrabalhoPopUpViewModel(Bus bus, 
                                                   NavigationController navigationController, 
                                                   MessageDialog messageDialog)
      : base(bus,messageDialog,navigationController)
    {
      this.comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
      this.comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
    }

    public ICommand BtnConfirmar => this.comandoBtnConfirmar;

    public ICommand BtnVoltar => this.comandoBtnVoltar;


    /// <inheritdoc />
    protected override Task OnRunStarting(Void input)
    {
      return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override Task OnRunFinishing()
    {
      return Task.CompletedTask;
    }

    private Task TaskBtnConfirmar()
    {
      return Task.CompletedTask;
    }

    private async Task TaskBtnVoltar()
    {
      // Pops this instance itself, so the page beneath becomes current again; awaiting keeps the
      // command's task running until the pop finishes.
      await NavigationController.PopAsync(this).WithSync();
    }
  }
}
