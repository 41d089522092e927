// Stand-in for the framework's result: a value, or the warning that says why there is none.
namespace Solribex
{
    public readonly struct Result<T, TAvisos>
    {
        private readonly bool temValor;

        public Result(T valor)
        {
            Valor = valor;
            Avisos = default;
            temValor = true;
        }

        public Result(TAvisos avisos)
        {
            Valor = default;
            Avisos = avisos;
            temValor = false;
        }

        public T Valor { get; }

        public TAvisos Avisos { get; }

        public bool IsError => !temValor;

        public bool TryGetValue(out T valor, out TAvisos avisos)
        {
            valor = Valor;
            avisos = Avisos;
            return temValor;
        }

        public static implicit operator Result<T, TAvisos>(T valor) => new Result<T, TAvisos>(valor);

        public static implicit operator Result<T, TAvisos>(TAvisos avisos) => new Result<T, TAvisos>(avisos);
    }
}
