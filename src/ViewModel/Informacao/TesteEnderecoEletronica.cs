/*
 * Holds one row of an electronics address table as five strings: type, component, module address,
 * output address and cable map. The constructor fills them in that order, and each property is a
 * plain get and set over its backing field. The class does no checks and raises no change notices,
 * so editing a row after a view has shown it does not refresh that view.
 */
namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao
{
    public class TesteEnderecoEletronica
    {
        //Backing Field for each property
        private string tipoValue;
        private string componenteValue;
        private string enderecoModuloValue;
        private string enderecoSaidaValue;
        private string mapaCaboValue;
        

        /// <summary>
        /// Arguments are stored exactly as given, and a null is accepted for any of them.
        /// </summary>
        public TesteEnderecoEletronica(string tipo, string componente, string enderecoModulo, string enderecoSaida, string mapaCabo)
        {
            
            tipoValue = tipo;
            componenteValue = componente;
            enderecoModuloValue = enderecoModulo;
            enderecoSaidaValue = enderecoSaida;
            mapaCaboValue = mapaCabo;
        }

        public string Tipo
        {
            get { return tipoValue;}
            set { tipoValue = value; }
        }
        public string Componente
        {
            get { return componenteValue;}
            set { componenteValue = value; }
        }
        public string EnderecoModulo
        {
            get { return enderecoModuloValue;}
            set { enderecoModuloValue = value; }
        }
        public string EnderecoSaida
        {
            get { return enderecoSaidaValue;}
            set { enderecoSaidaValue = value; }
        }
        public string MapaCabo
        {
            get { return mapaCaboValue;}
            set { mapaCaboValue = value; }
        }
    }
}
