// Stand-in for the fertiliser controller's indicators and sensors as the device reports them.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Solribex.Maquina.Mensagens.ModuloCapacidade.Trabalhos.Dados;
using Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.Dados;
using Solribex.Mathematics.Model.Geographic;

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Indicadores
{
    public class IndicadoresFertil : INotifyPropertyChanged
    {
        private float? doseAplicadaProduto1;
        private float? velocidade;
        private float? areaAplicada;
        private float? quantidadeProduto1;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Dose being applied (kg/ha).</summary>
        public float? DoseAplicadaProduto1 { get => doseAplicadaProduto1; set => Alterar(ref doseAplicadaProduto1, value); }

        /// <summary>Work speed (km/h).</summary>
        public float? Velocidade { get => velocidade; set => Alterar(ref velocidade, value); }

        /// <summary>Area applied in this session (ha).</summary>
        public float? AreaAplicada { get => areaAplicada; set => Alterar(ref areaAplicada, value); }

        /// <summary>Product left in the tank (kg).</summary>
        public float? QuantidadeProduto1 { get => quantidadeProduto1; set => Alterar(ref quantidadeProduto1, value); }

        private void Alterar(ref float? campo, float? valor, [CallerMemberName] string propriedade = null)
        {
            if (campo == valor)
                return;
            campo = valor;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
        }
    }

    /// <summary>Raised by the device when a controller's indicators or sensors change.</summary>
    public sealed class IndicadoresFertilAlterados
    {
        public IndicadoresFertilAlterados(IdentidadeDispositivoControlando identidade, IdentidadeTrabalho identidadeTrabalho, Position2D posicao, float? doseAplicada, float? velocidade, float? area, float? quantidade, float? rotacao, bool? aplicando)
        {
            Identidade = identidade;
            IdentidadeTrabalho = identidadeTrabalho;
            Posicao = posicao;
            DoseAplicada = doseAplicada;
            Velocidade = velocidade;
            Area = area;
            Quantidade = quantidade;
            Rotacao = rotacao;
            Aplicando = aplicando;
        }

        public IdentidadeDispositivoControlando Identidade { get; }

        /// <summary>The work the controller was started for.</summary>
        public IdentidadeTrabalho IdentidadeTrabalho { get; }

        /// <summary>Where the vehicle was.</summary>
        public Position2D Posicao { get; }

        public float? DoseAplicada { get; }

        public float? Velocidade { get; }

        public float? Area { get; }

        public float? Quantidade { get; }

        public float? Rotacao { get; }

        public bool? Aplicando { get; }
    }
}

namespace Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.Sensores
{
    public class SensoresFertil : INotifyPropertyChanged
    {
        private float? rotacaoMotorProduto1;
        private bool? aplicando;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Metering motor speed (rpm).</summary>
        public float? RotacaoMotorProduto1
        {
            get => rotacaoMotorProduto1;
            set
            {
                if (rotacaoMotorProduto1 == value)
                    return;
                rotacaoMotorProduto1 = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RotacaoMotorProduto1)));
            }
        }

        /// <summary>Work sensor: the implement is down and applying.</summary>
        public bool? Aplicando
        {
            get => aplicando;
            set
            {
                if (aplicando == value)
                    return;
                aplicando = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Aplicando)));
            }
        }
    }
}
