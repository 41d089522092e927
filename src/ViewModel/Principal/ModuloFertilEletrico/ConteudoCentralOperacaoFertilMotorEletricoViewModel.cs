/*
 * Central content for the operation screen that holds only the ConfiguracaoFertil received at
 * construction. Because the selector passes itself, reads through this property see the selector's
 * current state.
 */
using System;
using PropertyChanged;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico
{
    /// <summary>
    /// The attribute makes Fody add INotifyPropertyChanged, so reassigning ConfiguracaoFertil
    /// notifies bindings.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class
        ConteudoCentralOperacaoFertilMotorEletricoViewModel : IModeloApresentacaoConteudoPrincipal, IDisposable
    {
        #region Construtor

        public ConteudoCentralOperacaoFertilMotorEletricoViewModel(ConfiguracaoFertil configuracaoFertil) =>
            ConfiguracaoFertil = configuracaoFertil;

        #endregion


        #region Propriedades

        public ConfiguracaoFertil ConfiguracaoFertil { get; set; }

        #endregion


        #region IDisposable

        public void Dispose()
        {
        }

        #endregion
    }
}
