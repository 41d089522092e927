/*
 * Drives a menu screen whose single command opens the maximum-RPM test screen. The presenter for
 * that screen is built from the injected factory on the first press and kept, so later presses
 * push the same instance again rather than a new one. The MenusInterativosDoPopUp reference is
 * exposed with change notification, and the run hooks do no work.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.Menu
{
  using Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
  using Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
  using Presentation.View.UseCase;
  using System.Threading.Tasks;
  using Solribex.Framework.Aplicacao.Messaging;
  using Solribex.Presentation.View;

  public class MenuComMotorETestesViewModel : ModeloApresentacaoBase<Void, Void>
  {
    private MenusInterativosDoPopUp menusInterativosDoPopUp;
    private readonly Factory<PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void>> fabricaTesteRpmMaximo;
    /// <summary>
    /// Null until the test command first runs; from then on it is reused for the life of this view
    /// model.
    /// </summary>
    private PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> testeRpmMaximo;

    public MenuComMotorETestesViewModel(Bus bus, MessageDialog messageDialog, NavigationController navigationController, MenusInterativosDoPopUp
      menusInterativosDoPopUp, Factory<PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void>> fabricaTesteRpmMaximo)
      : base(bus, messageDialog, navigationController)
    {
      this.MenusInterativosDoPopUp = menusInterativosDoPopUp;
      this.fabricaTesteRpmMaximo = fabricaTesteRpmMaximo;
      this.ComandoBtnTesteRpmMaximo = new SynchronizedCommand(TaskBtnTesteRpmMaximo, SynchronizationBehavior.Exclusive, true);
    }

    public SynchronizedCommand ComandoBtnTesteRpmMaximo { get; }

    public MenusInterativosDoPopUp MenusInterativosDoPopUp
    {
      get => this.menusInterativosDoPopUp;
      set
      {
        if (Equals(this.menusInterativosDoPopUp, value)) return;
        this.menusInterativosDoPopUp = value;
        OnPropertyChanged();
      }
    }


    /// <inheritdoc />
    protected override Task OnRunFinishing()
    {
      return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override Task OnRunStarting(Void input)
    {
      return Task.CompletedTask;
    }

    private async Task TaskBtnTesteRpmMaximo()
    {
      // The factory is called only while the field is still null, so every press after the first
      // navigates to the presenter created the first time.
      if (testeRpmMaximo == null) testeRpmMaximo = fabricaTesteRpmMaximo.Create();

      await NavigationController.PushAsync(testeRpmMaximo).WithSync();
    }
  }
}
