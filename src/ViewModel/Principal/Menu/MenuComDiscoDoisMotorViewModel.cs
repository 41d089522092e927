/*
 * Exposes two bindable values for a menu screen: the MenusInterativosDoPopUp received at
 * construction and a ListaTipoControlador. Each setter stores the value and raises a change
 * notification only when it differs from the current one. The run hooks complete at once and
 * Dispose only defers to the base class.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.Menu
{
  using Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
  using Presentation.View.UseCase;
  using System.Threading.Tasks;
  using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
  using Solribex.Framework.Aplicacao.Messaging;
  using Solribex.Presentation.View;

  public class MenuComDiscoDoisMotorViewModel : ModeloApresentacaoBase<Void, Void>
  {
    private MenusInterativosDoPopUp menusInterativosDoPopUp;
    private ListaTipoControlador listaTipoControlador;

    public MenuComDiscoDoisMotorViewModel(Bus bus, MessageDialog messageDialog, NavigationController navigationController, MenusInterativosDoPopUp
      menusInterativosDoPopUp)
      : base(bus, messageDialog, navigationController)
    {
      // Goes through the setter so bindings are notified; a null argument equals the still-null
      // field, so nothing is raised then.
      this.MenusInterativosDoPopUp = menusInterativosDoPopUp;
    }

    public MenusInterativosDoPopUp MenusInterativosDoPopUp
    {
      get => this.menusInterativosDoPopUp;
      set
      {
        // Static Equals accepts null on either side, so setting or clearing the reference to null
        // does not throw.
        if (Equals(this.menusInterativosDoPopUp, value)) return;
        this.menusInterativosDoPopUp = value;
        OnPropertyChanged();
      }
    }

    public ListaTipoControlador ListaTipoControlador
    {
      get => this.listaTipoControlador;
      set
      {
        if (this.listaTipoControlador == value) return;
        this.listaTipoControlador = value;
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

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {

      base.Dispose(disposing);
    }
  }
}
