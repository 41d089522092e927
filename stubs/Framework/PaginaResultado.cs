// Stand-in for the framework's query page: the items of one page of a query's result.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Solribex.Framework.Modelo.Consulta
{
    public sealed class ItensPagina<T> : IEnumerable<T>
    {
        private readonly T[] itens;

        public ItensPagina(IEnumerable<T> itens)
        {
            this.itens = itens.ToArray();
        }

        public ReadOnlySpan<T> Span => itens;

        public T[] ToArray() => (T[])itens.Clone();

        public IEnumerable<T> ToEnumerable() => itens;

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)itens).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class PaginaResultado<T>
    {
        public PaginaResultado(IEnumerable<T> itens, int total)
        {
            Itens = new ItensPagina<T>(itens);
            Total = total;
        }

        public ItensPagina<T> Itens { get; }

        public int Total { get; }
    }
}
