/*
 * Checks the generic editing screen on a bare NavigationController. Pushing the screen with an
 * input value starts the edit, and the task from the push completes with the screen's result once
 * a button pops it. Confirm gives back the edited value, back gives back the input, and an input
 * type that differs from the output type is converted on entry.
 */
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.EditarDados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    public class EntryEditarDadosTests
    {
        [Theory]
        [InlineData(true, 7.5f)]
        [InlineData(false, 2f)]
        public async Task ConfirmarDevolveOValorEditadoEVoltarOAntigo(bool confirmar, float esperado)
        {
            var navegacao = new NavigationController();
            var editor = new EntryEditarDadosViewModel<float, float>(navegacao);
            // The screen is pushed with 2 as its input and becomes Top at once, and the task stays
            // open until a button runs.
            var execucao = navegacao.PushAsync(new PresenterBase<EntryEditarDadosViewModel<float, float>, float, float>(editor), 2f);
            Assert.Same(editor, navegacao.Top);

            editor.ValorBindado = 7.5f;
            (confirmar ? editor.BtnConfirmar : editor.BtnVoltar).Execute(null);

            // With confirm the result is the edited 7.5, and with back it is the input 2. In both
            // cases the stack is left empty.
            Assert.Equal(esperado, await execucao);
            Assert.Null(navegacao.Top);
        }

        [Fact]
        public async Task EntradaDeOutroTipoEConvertidaParaASaida()
        {
            var navegacao = new NavigationController();
            var editor = new EntryEditarDadosViewModel<int, float>(navegacao);
            var execucao = navegacao.PushAsync(new PresenterBase<EntryEditarDadosViewModel<int, float>, int, float>(editor), 2);

            // The int input 2 shows up as float 2 in the bound field, and back returns it
            // unchanged as the float result.
            Assert.Equal(2f, editor.ValorBindado);
            editor.BtnVoltar.Execute(null);
            Assert.Equal(2f, await execucao);
        }
    }
}
