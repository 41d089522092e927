// Stand-in for the framework's lazy factory: Create() asks the container for the instance when it is needed.
using System;

namespace Solribex.Presentation.View
{
    public class Factory<T>
    {
        private readonly Func<T> criar;

        public Factory(Func<T> criar)
        {
            this.criar = criar;
        }

        public T Create() => criar();
    }
}
