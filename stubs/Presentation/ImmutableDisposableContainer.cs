// Stand-in for the framework's disposable container: disposes what was added to it.
using System;
using System.Collections.Generic;

namespace Solribex.Presentation.View
{
    public class ImmutableDisposableContainer : IDisposable
    {
        private readonly List<IDisposable> itens = new List<IDisposable>();

        public ImmutableDisposableContainer Add(IDisposable item)
        {
            itens.Add(item);
            return this;
        }

        public void Dispose()
        {
            foreach (var item in itens)
                item.Dispose();
            itens.Clear();
        }
    }
}
