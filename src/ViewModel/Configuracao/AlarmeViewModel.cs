/*
 * Loads every alarm the configured controller has stored for the fertil application type when the
 * screen starts, and fills two bound tables from the reply. OnRunStarting drives
 * ObterTodosAlarmes. That method sends one query over the bus, clears both tables and refills
 * them. If the reply carries no value, it shows the warnings in an error dialog instead. The back
 * command only pops this view model off the navigation stack.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia.Operacao;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes;
using Solribex.Maquina.Mensagens.ModuloControlador.Alarmes.Dados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class AlarmeViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnVoltar;
        private IList<BibliotecaAlarme> itemsTabelaConfiguracao;
        /// <summary>
        /// Holds the same rows as ItemsTabelaConfiguracao but in the reverse of the order they
        /// arrive in the reply.
        /// </summary>
        private IList<BibliotecaAlarme> ultimos;
        IList<Alarme> listaAlarmes;

        public AlarmeViewModel(Framework.Aplicacao.Messaging.Bus bus, MessageDialog messageDialog, NavigationController navigationController, ConfiguracaoFertil configuracaoFertil)
            : base(bus, messageDialog, navigationController)
        {
            ConfiguracaoFertil = configuracaoFertil;
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            ItemsTabelaConfiguracao = new System.Collections.ObjectModel.ObservableCollection<BibliotecaAlarme>();
            // Both tables start as ObservableCollection so the view sees the later Clear, Add and
            // Insert calls. ObterTodosAlarmes changes these instances in place rather than
            // assigning new ones, so setting either property to null would make its Clear call
            // throw.
            Ultimos = new System.Collections.ObjectModel.ObservableCollection<BibliotecaAlarme>();
        }

        public IList<BibliotecaAlarme> ItemsTabelaConfiguracao
        {
            get => itemsTabelaConfiguracao;
            set
            {
                if (itemsTabelaConfiguracao == value)
                    return;

                itemsTabelaConfiguracao = value;
                OnPropertyChanged(nameof(ItemsTabelaConfiguracao));
            }
        }


        public IList<BibliotecaAlarme> Ultimos
        {
            get => ultimos;
            set
            {
                if (ultimos == value)
                    return;

                ultimos = value;
                OnPropertyChanged(nameof(Ultimos));
            }
        }
        ConfiguracaoFertil configuracaoFertil;
        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => configuracaoFertil;
            set
            {
                if (Equals(configuracaoFertil, value)) return;
                configuracaoFertil = value;
                OnPropertyChanged(nameof(ConfiguracaoFertil));
            }
        }

        public ICommand BtnVoltar => comandoBtnVoltar;

        protected override Task OnRunStarting(Void input)
        {
            return ObterTodosAlarmes();
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }


        private async Task ObterTodosAlarmes()
        {
            // The query carries the controller's device identity, the fertil application type
            // identity, 0 and int.MaxValue, and is rebuilt on every run.
            var comandoObterTodosAlarmes = new ObterTodosAlarmesTipoAplicacao
                (ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo,
                    Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao.FabricaIdentidadeTipoAplicacao.Fertil, 0, int.MaxValue);

            var retornoObterTodosAlarmes = await Bus.Send(comandoObterTodosAlarmes).WithSync();

            listaAlarmes = new System.Collections.ObjectModel.ObservableCollection<Alarme>();
            // Both tables are emptied before the reply is checked, so after a failed query they
            // stay empty rather than showing rows from an earlier run.
            ItemsTabelaConfiguracao.Clear();
            Ultimos.Clear();

            if (retornoObterTodosAlarmes.TryGetValue(out var alarmes, out var avisos))
            {
                foreach (var item in alarmes.Itens)
                {
                    listaAlarmes.Add(item);
                    ItemsTabelaConfiguracao.Add(new BibliotecaAlarme(item.Nome, item.DataHora, item.Posicao, item.Valor));
                    // Inserting at index 0 reverses the order. Replies A, B, C give the
                    // configuration table A, B, C and Ultimos C, B, A. Each table gets its own
                    // BibliotecaAlarme built from the same four fields.
                    Ultimos.Insert(0, new BibliotecaAlarme(item.Nome, item.DataHora, item.Posicao, item.Valor));
                }
            }
            else
            {
                // On failure the warnings' text is shown as an error dialog, and the dialog is
                // awaited before the method continues.
                await MessageDialog.ShowAsync(avisos.ToString(), "Erro ao Obter Alarmes", EventLevel.Error, MessageDialogResult.Ok).WithSync();
            }

            OnPropertyChanged(nameof(ObterTodosAlarmes));

            await Task.CompletedTask;
        }

        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }
    }
}
