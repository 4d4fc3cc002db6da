// Stands in for the EpixCode events library's EventObject (Com.EpixCode.Util.Events.EpixEvents):
// the event handed to listeners, with its name, its dispatcher and the parameters it was sent with.
namespace Com.EpixCode.Util.Events.EpixEvents
{
	public class EventObject : IEventObject
	{
		readonly object[] parameters;

		public string Name { get; private set; }
		public object Dispatcher { get; private set; }

		public EventObject(string name, object dispatcher, params object[] parameters)
		{
			Name = name;
			Dispatcher = dispatcher;
			this.parameters = parameters ?? new object[0];
		}

		public object GetParam(int index)
		{
			return index >= 0 && index < parameters.Length ? parameters[index] : null;
		}
	}
}
