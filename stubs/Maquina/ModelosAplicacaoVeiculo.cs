// Stand-in for the machine framework's vehicle and sprayer controller models; the guidance model marks A/B points,
// keeps the AB lines on the device, records borders and flags at the vehicle's position.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Domain.Application.Messaging;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.TiposAplicacao;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.Mensagens.Veiculo;
using Solribex.Maquina.Mensagens.ModuloControlador.TiposControlador.Dados;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Mathematics.Model.Geographic;
using Solribex.Presentation.View;

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo
{
    public abstract class ModeloAplicacaoControladorVeiculo : ModeloAplicacaoControlador
    {
        private bool navigationMode;

        protected ModeloAplicacaoControladorVeiculo(Bus bus, SessaoDoDispositivo sessaoDoDispositivo, byte tipo)
            : base(bus, sessaoDoDispositivo, new IdentidadeTipoControlador(FabricaIdentidadeTipoAplicacao.Veiculo, tipo))
        {
        }

        /// <summary>The map follows the vehicle.</summary>
        public bool NavigationMode { get => navigationMode; set => Alterar(ref navigationMode, value); }
    }

    public class ModeloAplicacaoControladorVeiculoNenhum : ModeloAplicacaoControladorVeiculo
    {
        public ModeloAplicacaoControladorVeiculoNenhum(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 0)
        {
        }
    }

    public class ModeloAplicacaoControladorVeiculoGuia : ModeloAplicacaoControladorVeiculo
    {
        private readonly List<Position2D> bandeiras = new List<Position2D>();
        private readonly List<Position2D> bordadura = new List<Position2D>();
        private string tipoDeLinha = "Reta";
        private string linhaAbGuardadaSelecionada;
        private string linhaAbPintada;
        private Position2D? pontoA;
        private bool bussolaAberta;
        private bool bordaduraVisivel;
        private bool bufferVisivel;
        private bool gravandoBordadura;
        private bool carregando;

        public ModeloAplicacaoControladorVeiculoGuia(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 1)
        {
            LinhasAbGuardadas = new ObservableCollection<string>();
            LinhasAbGuardadas.CollectionChanged += AoAlterarLinhasAbGuardadas;
            ComandoTipoDeLinhaRetaAb = new SynchronizedCommand(() => TipoDeLinha = "Reta");
            ComandoTipoDeLinhaCurvaAb = new SynchronizedCommand(() => TipoDeLinha = "Curva");
            ComandoTipoDeLinhaCurvaLivre = new SynchronizedCommand(MarcarInicioCurvaLivre);
            ComandoMarcarPontoA = new SynchronizedCommand(MarcarPontoA);
            ComandoMarcarPontoB = new SynchronizedCommand(MarcarPontoB);
            ComandoGravarCurvaLivre = new SynchronizedCommand(GravarCurvaLivre);
            ComandoPintarLinhaAbGuardadaSelecionada = new SynchronizedCommand(() => LinhaAbPintada = LinhaAbGuardadaSelecionada);
            ComandoAlinharTiroReto = new SynchronizedCommand(AlinharTiroReto);
            ComandoAbrirBussolaTiroRecto = new SynchronizedCommand(() => BussolaAberta = true);
            ComandoFecharBussolaTiroRecto = new SynchronizedCommand(_ => BussolaAberta = false);
            ComandoMarcarBandera = new SynchronizedCommand(async () => bandeiras.Add(await Posicao()));
            ComandoIniciarBordadura = new SynchronizedCommand(IniciarBordadura);
            ComandoFinalizarBordadura = new SynchronizedCommand(FinalizarBordadura);
            ComandoMostrarEsconderBordadura = new SynchronizedCommand(p => BordaduraVisivel = p is not false);
            ComandoMostrarEsconderBuffer = new SynchronizedCommand(p => BufferVisivel = p is not false);
        }

        public event Action<Position2D> PontoACriado;

        public event Action<Position2D> PontoBCriado;

        /// <summary>Names of the lines kept on the device ("Reta AB 1", "Curva AB 2", "Curva Livre 3").</summary>
        public ObservableCollection<string> LinhasAbGuardadas { get; }

        public string LinhaAbGuardadaSelecionada { get => linhaAbGuardadaSelecionada; set => Alterar(ref linhaAbGuardadaSelecionada, value); }

        /// <summary>The line drawn on the map and followed.</summary>
        public string LinhaAbPintada { get => linhaAbPintada; private set => Alterar(ref linhaAbPintada, value); }

        /// <summary>Type of the next line: "Reta", "Curva" or "Curva Livre".</summary>
        public string TipoDeLinha { get => tipoDeLinha; private set => Alterar(ref tipoDeLinha, value); }

        public bool BussolaAberta { get => bussolaAberta; private set => Alterar(ref bussolaAberta, value); }

        public bool BordaduraVisivel { get => bordaduraVisivel; private set => Alterar(ref bordaduraVisivel, value); }

        public bool BufferVisivel { get => bufferVisivel; private set => Alterar(ref bufferVisivel, value); }

        public bool GravandoBordadura { get => gravandoBordadura; private set => Alterar(ref gravandoBordadura, value); }

        public IReadOnlyList<Position2D> Bandeiras => bandeiras;

        /// <summary>The border recorded: from where it started to where it was closed.</summary>
        public IReadOnlyList<Position2D> Bordadura => bordadura;

        public ICommand ComandoTipoDeLinhaRetaAb { get; }

        public ICommand ComandoTipoDeLinhaCurvaAb { get; }

        public ICommand ComandoTipoDeLinhaCurvaLivre { get; }

        public ICommand ComandoMarcarPontoA { get; }

        public ICommand ComandoMarcarPontoB { get; }

        public ICommand ComandoGravarCurvaLivre { get; }

        public ICommand ComandoPintarLinhaAbGuardadaSelecionada { get; }

        public ICommand ComandoAlinharTiroReto { get; }

        public ICommand ComandoAbrirBussolaTiroRecto { get; }

        public ICommand ComandoFecharBussolaTiroRecto { get; }

        public ICommand ComandoMarcarBandera { get; }

        public ICommand ComandoIniciarBordadura { get; }

        public ICommand ComandoFinalizarBordadura { get; }

        public ICommand ComandoMostrarEsconderBordadura { get; }

        public ICommand ComandoMostrarEsconderBuffer { get; }

        protected override async Task AoInicializar()
        {
            var guardadas = await Bus.Send(new ObterLinhasAbGuardadas(SessaoDoDispositivo.Identidade.IdentidadeDispositivo));
            carregando = true;
            LinhasAbGuardadas.Clear();
            foreach (var nome in guardadas)
                LinhasAbGuardadas.Add(nome);
            carregando = false;
        }

        private Task<Position2D> Posicao() => Bus.Send(new ObterPosicaoVeiculo(SessaoDoDispositivo.Identidade.IdentidadeDispositivo));

        private async Task MarcarPontoA()
        {
            var posicao = await Posicao();
            pontoA = posicao;
            PontoACriado?.Invoke(posicao);
        }

        private async Task MarcarPontoB()
        {
            if (pontoA is not Position2D a)
                return;
            var b = await Posicao();
            PontoBCriado?.Invoke(b);
            await Guardar($"{TipoDeLinha} AB", new[] { a, b });
        }

        private async Task MarcarInicioCurvaLivre()
        {
            TipoDeLinha = "Curva Livre";
            pontoA = await Posicao();
        }

        private async Task GravarCurvaLivre()
        {
            if (pontoA is Position2D inicio)
                await Guardar("Curva Livre", new[] { inicio, await Posicao() });
        }

        private async Task Guardar(string tipo, IReadOnlyList<Position2D> pontos)
        {
            var nome = $"{tipo} {LinhasAbGuardadas.Select(l => int.TryParse(l.Substring(l.LastIndexOf(' ') + 1), out var numero) ? numero : 0).DefaultIfEmpty().Max() + 1}";
            UltimoAviso = await Bus.Send(new GuardarLinhaAb(SessaoDoDispositivo.Identidade.IdentidadeDispositivo, nome, pontos));
            if (UltimoAviso != AvisosControlador.Ok)
                return;
            pontoA = null;
            carregando = true;
            LinhasAbGuardadas.Add(nome);
            carregando = false;
            LinhaAbGuardadaSelecionada = nome;
            LinhaAbPintada = nome;
        }

        /// <summary>Moves the painted straight line sideways so that it passes through the vehicle.</summary>
        private async Task AlinharTiroReto()
        {
            if (LinhaAbPintada == null || pontoA != null)
                return;
            var posicao = await Posicao();
            var a = await PontoDaLinha(0);
            var b = await PontoDaLinha(1);
            if (a is not Position2D pa || b is not Position2D pb)
                return;
            double dx = pb.X - pa.X, dy = pb.Y - pa.Y, comprimento = Math.Sqrt(dx * dx + dy * dy);
            if (comprimento == 0d)
                return;
            double nx = -dy / comprimento, ny = dx / comprimento;
            double distancia = (posicao.X - pa.X) * nx + (posicao.Y - pa.Y) * ny;
            Position2D Mover(Position2D p) => new Position2D(p.X + nx * distancia, p.Y + ny * distancia, p.Zone, p.SouthernHemisphere);
            UltimoAviso = await Bus.Send(new GuardarLinhaAb(SessaoDoDispositivo.Identidade.IdentidadeDispositivo, LinhaAbPintada, new[] { Mover(pa), Mover(pb) }));
        }

        private async Task<Position2D?> PontoDaLinha(int indice)
        {
            var pontos = await Bus.Send(new ObterPontosLinhaAb(SessaoDoDispositivo.Identidade.IdentidadeDispositivo, LinhaAbPintada));
            return pontos.Count > indice ? pontos[indice] : null;
        }

        private async Task IniciarBordadura()
        {
            bordadura.Clear();
            bordadura.Add(await Posicao());
            GravandoBordadura = true;
        }

        private async Task FinalizarBordadura()
        {
            if (!GravandoBordadura)
                return;
            bordadura.Add(await Posicao());
            GravandoBordadura = false;
            BordaduraVisivel = true;
        }

        private void AoAlterarLinhasAbGuardadas(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (carregando || e.Action != NotifyCollectionChangedAction.Remove)
                return;
            foreach (string nome in e.OldItems)
            {
                Bus.Send(new ApagarLinhaAb(SessaoDoDispositivo.Identidade.IdentidadeDispositivo, nome)).Wait();
                if (LinhaAbPintada == nome)
                    LinhaAbPintada = null;
            }
        }
    }
}

namespace Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao
{
    public abstract class ModeloAplicacaoControladorPulverizacao : ModeloAplicacaoControlador
    {
        protected ModeloAplicacaoControladorPulverizacao(Bus bus, SessaoDoDispositivo sessaoDoDispositivo, byte tipo)
            : base(bus, sessaoDoDispositivo, new IdentidadeTipoControlador(FabricaIdentidadeTipoAplicacao.Pulverizacao, tipo))
        {
        }
    }

    public class ModeloAplicacaoControladorPulverizacaoNenhum : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloAplicacaoControladorPulverizacaoNenhum(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 0)
        {
        }
    }

    public class ModeloAplicacaoControladorPulverizacaoSimulado : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloAplicacaoControladorPulverizacaoSimulado(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 1)
        {
        }
    }

    public class ModeloAplicacaoControladorPulverizacaoPonteH : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloAplicacaoControladorPulverizacaoPonteH(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 2)
        {
        }
    }

    public class ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 3)
        {
        }
    }

    public class ModeloAplicacaoControladorPulverizacaoTransistor : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloAplicacaoControladorPulverizacaoTransistor(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 4)
        {
        }
    }

    public class ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos : ModeloAplicacaoControladorPulverizacao
    {
        public ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos(Bus bus, SessaoDoDispositivo sessaoDoDispositivo)
            : base(bus, sessaoDoDispositivo, 5)
        {
        }
    }
}
