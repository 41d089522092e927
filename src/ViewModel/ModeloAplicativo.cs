/*
 * Loads the fertilization application-device record for the session's device and later writes
 * edited parameters back through the bus. ObterDispositivoAplicativo fills both the committed and
 * the editable properties. AlterarParametros sends the editable one and copies it into the
 * committed one only when the repository reports no warnings. Any failure is shown through the
 * message dialog and leaves both properties as they were. ObterDispositivoAplicativo should
 * therefore run first, or AlterarParametros sends the property's default value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Validation;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;

using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel
{
    public class ModeloAplicativo
    {
        /// <summary>
        /// Its device identity is passed to every repository call; being readonly, the session is
        /// fixed for the model's lifetime.
        /// </summary>
        private readonly SessaoDoDispositivo sessaoDoDispositivo;
        private Bus bus;
        private MessageDialog messageDialog;

        public ModeloAplicativo(Bus bus, MessageDialog messageDialog, SessaoDoDispositivo sessaoDoDispositivo)
        {
            this.bus = bus;
            this.messageDialog = messageDialog;
            this.sessaoDoDispositivo = sessaoDoDispositivo;
        }

        public DispositivoAplicativo<ParametrosAplicativoFertilizacao> DispositivoAplicativo { get; set; }

        public DispositivoAplicativo<ParametrosAplicativoFertilizacao> DispositivoAplicativoEditavel { get; set; }

        public async Task ObterDispositivoAplicativo()
        {
            // The same device identity is given for both identity arguments.
            var disp = await RepositorioDispositivoAplicativoFertilizacao.ObterOuInicializar(bus,
                sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                sessaoDoDispositivo.Identidade.IdentidadeDispositivo).WithSync();

            if (!disp.TryGetValue(out DispositivoAplicativo<ParametrosAplicativoFertilizacao> dispositivoAplicativo, out var avisosDispositivoAplicativo))
            {
                await messageDialog.ShowAsync(avisosDispositivoAplicativo.ToString(), "Erro ao Obter Dispositivo Aplicativo", EventLevel.Error).NoSync();
                return;
            }
            DispositivoAplicativo = dispositivoAplicativo;
            // Editing starts from the loaded value, so both properties hold the same value until
            // the editable one is replaced.
            DispositivoAplicativoEditavel = DispositivoAplicativo;
        }

        public async Task AlterarParametros()
        {
            var avisos = await RepositorioDispositivoAplicativoFertilizacao.Alterar(bus,
                sessaoDoDispositivo.Identidade.IdentidadeDispositivo,
                DispositivoAplicativoEditavel).WithSync();

            // Only the Nulo warnings value counts as success; any other value leaves the committed
            // property unchanged.
            if (avisos != AvisosDispositivoAplicativo.Nulo)
            {
                await messageDialog.ShowAsync(avisos.ToString(), "Erro ao Obter Dispositivo Aplicativo", EventLevel.Error).NoSync();
                return;
            }
            DispositivoAplicativo = DispositivoAplicativoEditavel;
        }
    }
}
