// Stand-in for HS.Gui.CommandManagement (CommandManager, Command) of the HS.Gui library (not available):
// named commands bound to their execute handlers.
using System;
using System.Collections.Generic;

namespace HS.Gui.CommandManagement
{
	public class Command
	{
		public delegate void ExecuteHandler(Command cmd);

		public Command(string strTag, ExecuteHandler handlerExecute)
		{
			this.Tag = strTag;
			this.OnExecute = handlerExecute;
		}

		public string Tag { get; }
		public bool Enabled { get; set; } = true;
		public event ExecuteHandler OnExecute;

		public void Execute()
		{
			if (this.Enabled && this.OnExecute != null)
				this.OnExecute(this);
		}
	}

	public class CommandManager
	{
		private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

		public Command this[string tag] => this.commands.TryGetValue(tag, out Command cmd) ? cmd : null;

		public void Add(Command cmd) => this.commands[cmd.Tag] = cmd;

		public bool Execute(string tag)
		{
			Command cmd = this[tag];
			if (cmd == null)
				throw new ArgumentException("Unknown command: " + tag);
			cmd.Execute();
			return cmd.Enabled;
		}
	}
}
