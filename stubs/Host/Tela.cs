// Stand-in for the iSeries2 terminal shell: the text screen that shows the screen on top of the navigation
// stack (properties, commands, methods) and the dialog's messages, and runs what the operator types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Maquina;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Host
{
    internal sealed class Tela
    {
        private readonly NavigationController navegacao;
        private readonly MessageDialog dialogo;
        private readonly MaquinaSimulada maquina;
        private readonly List<(string Nome, Task Tarefa)> pendentes = new List<(string, Task)>();
        private int mensagensVistas;

        public Tela(NavigationController navegacao, MessageDialog dialogo, MaquinaSimulada maquina)
        {
            this.navegacao = navegacao;
            this.dialogo = dialogo;
            this.maquina = maquina;
        }

        public int Executar(Task inicio, object principal)
        {
            pendentes.Add(("início", inicio));
            for (var i = 0; i < 50 && ReferenceEquals(navegacao.Top, principal) && dialogo.Messages.Count == 0; i++)
                Thread.Sleep(20);
            Thread.Sleep(50);
            while (true)
            {
                if (!Mostrar())
                    return 0;
                var linha = Console.In.ReadLine();
                if (linha == null)
                    return 0;
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + linha);
                linha = linha.Trim();
                if (linha == "quit")
                    return 0;
                var pilha = navegacao.Stack.Count;
                var topo = navegacao.Top;
                var pergunta = dialogo.PendingQuestion != null;
                Task tarefa = null;
                try
                {
                    tarefa = Interpretar(linha);
                }
                catch (Exception e)
                {
                    Relatar(linha, e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
                // An answer resumes the command that asked; give it longer to finish.
                var respondida = tarefa == null && pergunta ? pendentes.Select(p => p.Tarefa).LastOrDefault(t => !t.IsCompleted) : null;
                Esperar(respondida ?? tarefa, respondida != null ? 1500 : 300, pilha, topo);
            }
        }

        private Task Interpretar(string linha)
        {
            if (linha.Length == 0)
                return null;
            if (dialogo.PendingQuestion != null)
            {
                var resposta = linha.ToLowerInvariant();
                if (new[] { "yes", "sim", "y", "s" }.Contains(resposta))
                    dialogo.Answer(MessageDialogResult.Yes);
                else if (new[] { "no", "nao", "não", "n" }.Contains(resposta))
                    dialogo.Answer(MessageDialogResult.No);
                else
                    Console.WriteLine("!! Responda yes ou no.");
                return null;
            }

            var igual = linha.IndexOf('=');
            if (igual > 0)
            {
                var (dono, nome) = Resolver(linha.Substring(0, igual).Trim());
                var propriedade = dono?.GetType().GetProperty(nome, BindingFlags.Public | BindingFlags.Instance);
                if (propriedade == null || !propriedade.CanWrite || propriedade.SetMethod?.IsPublic != true)
                    Console.WriteLine($"!! Propriedade gravável desconhecida: {linha.Substring(0, igual).Trim()}");
                else
                    propriedade.SetValue(dono, Converter(linha.Substring(igual + 1).Trim(), propriedade.PropertyType));
                return null;
            }

            var espaco = linha.IndexOf(' ');
            var caminho = espaco < 0 ? linha : linha.Substring(0, espaco);
            var argumento = espaco < 0 ? null : linha.Substring(espaco + 1).Trim();
            if (caminho == "Avancar")
            {
                maquina.Avancar(TimeSpan.FromSeconds(double.Parse(argumento ?? "1", CultureInfo.InvariantCulture)));
                return null;
            }

            var (objeto, membro) = Resolver(caminho);
            var tipo = objeto?.GetType();
            var prop = tipo?.GetProperty(membro, BindingFlags.Public | BindingFlags.Instance);
            Task tarefa = null;
            if (prop != null && prop.GetIndexParameters().Length == 0 && prop.GetValue(objeto) is ICommand comando)
            {
                if (comando is SynchronizedCommand sincronizado)
                    tarefa = sincronizado.ExecuteAsync(argumento);
                else
                    comando.Execute(argumento);
            }
            else if (((argumento == null ? null : tipo?.GetMethod(membro, BindingFlags.Public | BindingFlags.Instance, new[] { typeof(string) }))
                ?? tipo?.GetMethod(membro, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)) is MethodInfo metodo)
            {
                tarefa = metodo.Invoke(objeto, ComTexto(metodo) ? new object[] { argumento } : null) as Task;
            }
            else if (prop != null && typeof(ICommand).IsAssignableFrom(prop.PropertyType))
            {
                Console.WriteLine($"!! Comando não definido (null): {caminho}");
            }
            else if (prop != null && prop.GetIndexParameters().Length == 0)
            {
                Console.WriteLine($"{caminho} = {Formatar(prop.GetValue(objeto))}");
            }
            else
            {
                Console.WriteLine($"!! Comando desconhecido: {caminho}");
            }

            if (tarefa != null)
                pendentes.Add((caminho, tarefa));
            return tarefa;
        }

        /// <summary>The object that holds the last name of a dotted path, starting at the screen on top.</summary>
        private (object Dono, string Nome) Resolver(string caminho)
        {
            var nomes = caminho.Split('.');
            object atual = navegacao.Top;
            foreach (var nome in nomes.Take(nomes.Length - 1))
            {
                var prop = atual?.GetType().GetProperty(nome, BindingFlags.Public | BindingFlags.Instance);
                atual = prop == null || prop.GetIndexParameters().Length > 0 ? null : prop.GetValue(atual);
            }
            return (atual, nomes[nomes.Length - 1]);
        }

        private void Esperar(Task tarefa, int milissegundos, int pilha, object topo = null)
        {
            var limite = DateTime.UtcNow.AddMilliseconds(milissegundos);
            while (DateTime.UtcNow < limite)
            {
                if ((tarefa != null && tarefa.IsCompleted) || navegacao.Stack.Count != pilha || !ReferenceEquals(navegacao.Top, topo) || dialogo.PendingQuestion != null)
                    break;
                Thread.Sleep(20);
            }
            Thread.Sleep(50);
        }

        /// <summary>Shows what changed and the screen on top; false when the application has closed.</summary>
        private bool Mostrar()
        {
            List<string> novas;
            lock (dialogo.Messages)
                novas = dialogo.Messages.Skip(mensagensVistas).ToList();
            mensagensVistas += novas.Count;
            foreach (var mensagem in novas.Where(m => m != dialogo.PendingQuestion))
                Console.WriteLine("** " + mensagem);
            foreach (var (nome, tarefa) in pendentes.Where(p => p.Tarefa.IsCompleted).ToList())
            {
                pendentes.Remove((nome, tarefa));
                if (tarefa.IsFaulted)
                    Relatar(nome, tarefa.Exception.GetBaseException());
            }

            if (dialogo.PendingQuestion != null)
            {
                Console.WriteLine(dialogo.PendingQuestion + " [Yes/No]");
                return true;
            }

            var topo = navegacao.Top;
            if (topo == null)
            {
                Console.WriteLine("Aplicação encerrada.");
                return false;
            }

            var tipo = topo.GetType();
            Console.WriteLine($"=== {NomeTipo(tipo)} (pilha: {navegacao.Stack.Count}) ===");
            foreach (var prop in Propriedades(tipo))
            {
                var valor = Ler(prop, topo);
                if (!(valor is ICommand) && !(valor == null && typeof(ICommand).IsAssignableFrom(prop.PropertyType)))
                    Console.WriteLine($"  {prop.Name} = {(valor is Exception e ? $"<{e.GetType().Name}>" : Formatar(valor))}");
            }
            var comandos = new List<string>();
            var vistos = new HashSet<object>(navegacao.Stack.Where(t => !ReferenceEquals(t, topo)), ReferenceEqualityComparer.Instance);
            Comandos(topo, string.Empty, 0, vistos, comandos);
            foreach (var grupo in comandos.GroupBy(c => c.Substring(0, c.LastIndexOf('.') + 1)))
                Console.WriteLine($"  Comandos{(grupo.Key.Length == 0 ? string.Empty : " " + grupo.Key.TrimEnd('.'))}: " + string.Join(", ", grupo.Select(c => c.Substring(grupo.Key.Length))));
            var metodos = tipo.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => !m.IsSpecialName && (m.GetParameters().Length == 0 || ComTexto(m)) && !m.ContainsGenericParameters && Proprio(m))
                .Select(m => m.Name + (ComTexto(m) ? " <texto>" : string.Empty)).Distinct();
            Console.WriteLine("  Métodos: " + (metodos.Any() ? string.Join(", ", metodos) : "(nenhum)"));
            return true;
        }

        private static void Relatar(string origem, Exception erro)
        {
            Console.WriteLine($"!! {origem} falhou: {erro.GetType().Name}: {erro.Message}");
            foreach (var quadro in (erro.StackTrace ?? string.Empty).Split('\n').Take(4))
                Console.WriteLine("   " + quadro.Trim());
        }

        /// <summary>A method that takes one text, as a list row passes its name when touched.</summary>
        private static bool ComTexto(MethodInfo metodo)
            => metodo.GetParameters().Length == 1 && metodo.GetParameters()[0].ParameterType == typeof(string);

        private static bool Proprio(MethodInfo metodo)
        {
            var declarante = metodo.GetBaseDefinition().DeclaringType;
            return declarante != typeof(object) && !(declarante.IsGenericType && declarante.GetGenericTypeDefinition() == typeof(PresentationModelBase<,>));
        }

        /// <summary>The commands of the object, and those of its property values that hold commands (two names deep).</summary>
        private static void Comandos(object objeto, string prefixo, int nivel, HashSet<object> vistos, List<string> comandos)
        {
            if (!vistos.Add(objeto))
                return;
            var valores = Propriedades(objeto.GetType()).Select(p => (Nome: p.Name, Valor: Ler(p, objeto), Tipo: p.PropertyType)).ToList();
            comandos.AddRange(valores.Where(v => v.Valor is ICommand).Select(v => prefixo + v.Nome));
            foreach (var (nome, valor, tipo) in valores)
            {
                if (nivel < 2 && valor != null && !(valor is string) && !(valor is IEnumerable) && !tipo.IsValueType && !(valor is ICommand) && !(valor is Exception)
                    && valor.GetType().Namespace?.StartsWith("System", StringComparison.Ordinal) == false)
                    Comandos(valor, prefixo + nome + ".", nivel + 1, vistos, comandos);
            }
        }

        private static IEnumerable<PropertyInfo> Propriedades(Type tipo)
            => tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0);

        /// <summary>The property's value, or the exception its getter threw.</summary>
        private static object Ler(PropertyInfo prop, object objeto)
        {
            try
            {
                return prop.GetValue(objeto);
            }
            catch (Exception e)
            {
                return e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            }
        }

        private static string Formatar(object valor)
        {
            if (valor == null)
                return "null";
            if (valor is string texto)
                return "\"" + texto + "\"";
            if (valor is IEnumerable itens)
            {
                var lista = itens.Cast<object>().Take(1000).ToList();
                var mostrados = lista.Take(10).Select(i => i == null ? "null" : Formatar(i));
                return $"[{lista.Count}] {{ {string.Join("; ", mostrados)}{(lista.Count > 10 ? "; …" : string.Empty)} }}";
            }
            var escrito = Convert.ToString(valor, CultureInfo.InvariantCulture);
            if (escrito != valor.GetType().ToString())
                return escrito;
            var simples = valor.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && Simples(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
                .Select(p => $"{p.Name}={Convert.ToString(p.GetValue(valor), CultureInfo.InvariantCulture)}")
                .ToList();
            return "<" + NomeTipo(valor.GetType()) + (simples.Count > 0 ? " " + string.Join(", ", simples) : string.Empty) + ">";
        }

        private static bool Simples(Type tipo)
        {
            return tipo.IsPrimitive || tipo.IsEnum || tipo == typeof(string) || tipo == typeof(decimal) || tipo == typeof(DateTime);
        }

        private static string NomeTipo(Type tipo)
        {
            if (!tipo.IsGenericType)
                return tipo.Name;
            var nome = tipo.Name.Substring(0, tipo.Name.IndexOf('`'));
            return nome + "<" + string.Join(", ", tipo.GetGenericArguments().Select(NomeTipo)) + ">";
        }

        private static object Converter(string texto, Type tipo)
        {
            var subjacente = Nullable.GetUnderlyingType(tipo);
            if ((subjacente != null || !tipo.IsValueType) && (texto == "null" || (texto.Length == 0 && tipo != typeof(string))))
                return null;
            tipo = subjacente ?? tipo;
            if (tipo == typeof(string))
                return texto;
            if (tipo.IsEnum)
                return Enum.Parse(tipo, texto, true);
            if (tipo == typeof(bool))
                return bool.Parse(texto);
            return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
        }
    }
}
