/*
 * Simulates filling the tank. A button drives a progress bar from 0 to about 100 over roughly a
 * thousand yielded steps, then copies a fixed capacity into NumCapacidadePresenteNoTanque.
 * IsTaskEncherTanqueNaoProcessando and TestePressionado let the view show that a fill is running.
 * Confirming stores that number as QuantidadeProduto1 in the indicators of the fertil controller
 * model and pops the screen, while going back pops without storing it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class EncherTanqueViewModel : ModeloApresentacaoBase<Void, Void>
    {
        double capacidadePresenteNoTanque;
        /// <summary>
        /// Unlike the guarded properties below, this property and CapacidadePresenteNoTanque raise
        /// a change notification on every set, even when the value is unchanged.
        /// </summary>
        public double BarraDeProgressoValorAtual { get { return barraDeProgressoValorAtual; } private set { barraDeProgressoValorAtual = value; OnPropertyChanged(nameof(BarraDeProgressoValorAtual)); } }

        double barraDeProgressoValorAtual;
        public double CapacidadePresenteNoTanque { get { return capacidadePresenteNoTanque; } private set { capacidadePresenteNoTanque = value; OnPropertyChanged(nameof(CapacidadePresenteNoTanque)); } }
        /// <summary>
        /// True while no fill is running; cleared at the start of TaskCompletarTanque and set again
        /// at its end.
        /// </summary>
        bool isTaskEncherTanqueNaoProcessando;
        public bool IsTaskEncherTanqueNaoProcessando
        {
            get => isTaskEncherTanqueNaoProcessando; set
            {
                if (isTaskEncherTanqueNaoProcessando != value)
                {
                    isTaskEncherTanqueNaoProcessando = value;
                    OnPropertyChanged(nameof(IsTaskEncherTanqueNaoProcessando));
                }
            }
        }

        ConfiguracaoFertil? configuracaoFertil;

        public ConfiguracaoFertil? ConfiguracaoFertil
        {
            get => configuracaoFertil; set
            {
                if (Equals(configuracaoFertil, value))
                    return;
                configuracaoFertil = value;
                OnPropertyChanged(nameof(ConfiguracaoFertil));
            }
        }

        EstadosDoBotao estadoPressionadoBotao;

        public EstadosDoBotao TestePressionado
        {
            get => estadoPressionadoBotao;
            set
            {
                if (estadoPressionadoBotao == value)
                    return;
                estadoPressionadoBotao = value;
                OnPropertyChanged(nameof(TestePressionado));
            }
        }

        /// <summary>
        /// Value handed to the indicators on confirm; it stays 0 until a fill completes, unless set
        /// through the public setter.
        /// </summary>
        float numCapacidadePresenteNoTanque;

        public float NumCapacidadePresenteNoTanque
        {
            get => numCapacidadePresenteNoTanque; set
            {
                if (numCapacidadePresenteNoTanque == value)
                    return;
                numCapacidadePresenteNoTanque = value;
                OnPropertyChanged(nameof(NumCapacidadePresenteNoTanque));
            }
        }
        SynchronizedCommand btnConfirmar;


        public SynchronizedCommand BtnConfirmar
        {
            get => btnConfirmar; set
            {
                if (Equals(btnConfirmar, value))
                    return;
                btnConfirmar = value;
                OnPropertyChanged(nameof(BtnConfirmar));
            }
        }

        SynchronizedCommand btnCompletarTanque;

        public SynchronizedCommand BtnCompletarTanque
        {
            get => btnCompletarTanque; set
            {
                if (Equals(btnCompletarTanque, value))
                    return;
                btnCompletarTanque = value;
                OnPropertyChanged(nameof(BtnCompletarTanque));
            }
        }
        SynchronizedCommand btnVoltar;


        public SynchronizedCommand BtnVoltar
        {
            get => btnVoltar; set
            {
                if (Equals(btnVoltar, value))
                    return;
                btnVoltar = value;
                OnPropertyChanged(nameof(BtnVoltar));
            }
        }

        public EncherTanqueViewModel(
           Bus bus,
           NavigationController navigationController,
           ConfiguracaoFertil configuracaoFertil,
           MessageDialog messageDialog)
           : base(bus, messageDialog, navigationController)
        {
            BtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            BtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            this.ConfiguracaoFertil = configuracaoFertil;
            BtnCompletarTanque = new SynchronizedCommand(TaskCompletarTanque);
            BarraDeProgressoValorAtual = 0;
            IsTaskEncherTanqueNaoProcessando = true;
            // Fixed capacity that a completed fill copies into NumCapacidadePresenteNoTanque.
            CapacidadePresenteNoTanque = 6500;
        }

        /// <summary>
        /// Steps i by 0.1, so the bar takes about a thousand values ending near 100. The bound sits
        /// just above 100, so a last value that has drifted slightly through rounding still runs,
        /// and the loop stops before about 100.1. Task.Yield after each step hands control back so
        /// the view can refresh between values. The bar is not reset afterwards and stays near 100.
        /// </summary>
        public async Task TaskCompletarTanque()
        {
            TestePressionado = EstadosDoBotao.Pressionado;
            IsTaskEncherTanqueNaoProcessando = false;
            for (double i = 0.1; i < 100.001; i += 0.1)
            {
                BarraDeProgressoValorAtual = i;
                await Task.Yield();
            }
            // Cast to float for NumCapacidadePresenteNoTanque; 6500 is exactly representable as a
            // float, so nothing is lost.
            NumCapacidadePresenteNoTanque = (float)CapacidadePresenteNoTanque;
            IsTaskEncherTanqueNaoProcessando = true;
            TestePressionado = EstadosDoBotao.Normal;
        }


        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnConfirmar()
        {
           // The ! assumes ConfiguracaoFertil is still the non-null value given to the
           // constructor; if it was set to null later, this line throws before the pop.
           this.ConfiguracaoFertil!.ModeloAplicacaoControladorFertil.Indicadores.QuantidadeProduto1 = NumCapacidadePresenteNoTanque;
            await this.NavigationController.PopAsync(this).WithSync();
        }
        /// <summary>
        /// Leaves the screen without writing QuantidadeProduto1.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
    }
}
