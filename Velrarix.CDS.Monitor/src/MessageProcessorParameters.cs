/*
 * Holds the add, update and remove callbacks that MessageProcessor chooses among by message
 * sub-type; each can be set separately.
 */
namespace Velrarix.CDS.Monitor
{
    internal sealed class MessageProcessorParameters<T>
    {
        private GenericDelegate<T> add;
        private GenericDelegate<T> update;
        private GenericDelegate<T> remove;

        public GenericDelegate<T> Add { get => add; set => add = value; }
        public GenericDelegate<T> Update { get => update; set => update = value; }
        public GenericDelegate<T> Remove { get => remove; set => remove = value; }
    }
}
