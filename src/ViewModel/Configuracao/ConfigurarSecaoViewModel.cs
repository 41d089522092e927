/*
 * Lets the user open two numeric-entry screens and keeps the number each one returns. Both child
 * presenters are created lazily from injected factories and cached. Each push hands the current
 * value to the child as an object, then parses the object it returns back into a double and stores
 * it through a notifying property. Confirm and back only pop this screen.
 */
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfigurarSecaoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        private readonly SynchronizedCommand comandoBtnTamanhoDasSecoes;

        private readonly SynchronizedCommand comandoBtnDistanciaEntreGpsAplicacao;

        private readonly Factory<PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object>> fabricaTamanhoDasSecoes;

        private readonly Factory<PresenterBase<DistanciaEntreGpsAplicacaoViewModel<object, object>, object, object>> fabricaDistanciaEntreGpsAplicacao;

        private PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object> tamanhoDasSecoes;
        private PresenterBase<DistanciaEntreGpsAplicacaoViewModel<object, object>, object, object> distanciaEntreGpsAplicacao;
        /// <summary>
        /// Backing values start at 0 and are set to their initial numbers in the constructor.
        /// </summary>
        private double numTamanhoSecoes;
        private double numDistanciaEntreGps;

        public ConfigurarSecaoViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            Factory<PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object>> fabricaTamanhoDasSecoes,
            Factory<PresenterBase<DistanciaEntreGpsAplicacaoViewModel<object, object>, object, object>> fabricaDistanciaEntreGpsAplicacao) : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);

            comandoBtnTamanhoDasSecoes = new SynchronizedCommand(TaskBtnTamanhoDasSecoes);

            comandoBtnDistanciaEntreGpsAplicacao = new SynchronizedCommand(TaskBtnDistanciaEntreGpsAplicacao);

            this.fabricaTamanhoDasSecoes = fabricaTamanhoDasSecoes;
            this.fabricaDistanciaEntreGpsAplicacao = fabricaDistanciaEntreGpsAplicacao;

            // Assigned through the properties rather than the fields. Each new value differs from
            // the field's default of 0, so each assignment raises a change notification for the
            // view.
            NumDistanciaGps = 5; 
            NumTamanhoSecoes = 10; 
        }

        /// <summary>
        /// Created on first read and cached, so each later tap pushes the same presenter instance.
        /// </summary>
        public PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object> TamanhoDasSecoes
        {
            get
            {
                if (tamanhoDasSecoes == null)
                    tamanhoDasSecoes = fabricaTamanhoDasSecoes.Create();
                return tamanhoDasSecoes;
            }
        }

        public PresenterBase<DistanciaEntreGpsAplicacaoViewModel<object, object>, object, object> DistanciaEntreGpsAplicacao
        {
            get
            {
                if (distanciaEntreGpsAplicacao == null)
                    distanciaEntreGpsAplicacao = fabricaDistanciaEntreGpsAplicacao.Create();
                return distanciaEntreGpsAplicacao;
            }
        }

        public System.Windows.Input.ICommand BtnConfirmar { get => comandoBtnConfirmar; }
        public System.Windows.Input.ICommand BtnVoltar { get => comandoBtnVoltar; }

        public System.Windows.Input.ICommand BtnTamanhoDasSecoes { get => comandoBtnTamanhoDasSecoes; }

        public System.Windows.Input.ICommand BtnDistanciaEntreGpsAplicacao { get => comandoBtnDistanciaEntreGpsAplicacao; }

        /// <summary>
        /// The equality check is an exact double comparison, so assigning the same value raises no
        /// notification.
        /// </summary>
        public double NumTamanhoSecoes
        {
            get => numTamanhoSecoes;
            set
            {
                if (numTamanhoSecoes == value) return;
                numTamanhoSecoes = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Backed by numDistanciaEntreGps, despite the shorter property name.
        /// </summary>
        public double NumDistanciaGps
        {
            get => numDistanciaEntreGps;
            set
            {
                if (numDistanciaEntreGps == value) return;
                numDistanciaEntreGps = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nothing is loaded on start, and the Void input is ignored.
        /// </summary>
        protected override System.Threading.Tasks.Task OnRunStarting(Void input)
        {

            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override System.Threading.Tasks.Task OnRunFinishing()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Pops without passing either number anywhere, so the values stay only in this view model.
        /// </summary>
        private async System.Threading.Tasks.Task TaskBtnConfirmar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }

        private async System.Threading.Tasks.Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }

        private async System.Threading.Tasks.Task TaskBtnTamanhoDasSecoes()
        {
            // The current size is sent to the child as its input. The awaited result is whatever
            // object that screen completes with.
            var valorRecebido = await NavigationController.PushAsync<TamanhoDasSecoesViewModel<object, object>, object, object>(
                     TamanhoDasSecoes, NumTamanhoSecoes).WithSync();

            // The result is turned into text and read with the current culture. A double returned
            // by the child survives the round trip, because ToString and Parse both use that
            // culture. The text "12,5" becomes 12.5 under a comma-decimal culture but 125 where
            // the comma groups digits. Text that is not a number in that culture makes
            // double.Parse throw before the property changes.
            NumTamanhoSecoes = double.Parse(valorRecebido.ToString(), System.Globalization.CultureInfo.CurrentCulture);
        }

        private async System.Threading.Tasks.Task TaskBtnDistanciaEntreGpsAplicacao()
        {
            var valorRecebido = await NavigationController.PushAsync<DistanciaEntreGpsAplicacaoViewModel<object, object>, object, object>(
                      DistanciaEntreGpsAplicacao, NumDistanciaGps).WithSync();

            // Same conversion as for the section size, applied to the GPS distance result.
            NumDistanciaGps = double.Parse(valorRecebido.ToString(), System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
