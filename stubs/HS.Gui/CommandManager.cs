// Stand-in for HS.Gui.CommandManagement (CommandManager, Command) of the HS.Gui library (not available):
// named commands bound to their execute handlers.
using System;
using System.Collections.Generic;

namespace HS.Gui.CommandManagement
{
	public class Command
	{
		public delegate void ExecuteHandler(Command cmd);

		private readonly ExecuteHandler handlerExecute;

		public Command(string strTag, ExecuteHandler handlerExecute)
		{
			this.Tag = strTag;
			this.handlerExecute = handlerExecute;
		}

		public string Tag { get; }

		public void Execute()
		{
			this.handlerExecute(this);
		}
	}

	public class CommandManager
	{
		private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

		public void Add(Command cmd)
		{
			this.commands[cmd.Tag] = cmd;
		}

		public void Execute(string tag)
		{
			Command cmd;
			if (!this.commands.TryGetValue(tag, out cmd))
				throw new ArgumentException("Unknown command: " + tag);
			cmd.Execute();
		}
	}
}
