using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;

namespace config.CommandManagement
{
    /// <summary>
    /// Runs a command's handler when one of its instances is used, and on every idle pass lets its
    /// update handler decide whether the instances are enabled.
    /// </summary>
    public class CommandManager
    {
        private readonly CommandCollection commands;

        public CommandManager()
        {
            commands = new CommandCollection(this);
            Application.Idle += OnIdle;
        }

        public CommandCollection Commands { get { return commands; } }

        private void OnIdle(object sender, EventArgs e)
        {
            UpdateCommands();
        }

        /// <summary>
        /// Calls each command's update handler and applies the Enabled it leaves to the instances.
        /// </summary>
        public void UpdateCommands()
        {
            foreach (Command command in commands.Values)
                command.ProcessUpdates();
        }
    }

    public class CommandCollection : Dictionary<string, Command>
    {
        private readonly CommandManager manager;

        internal CommandCollection(CommandManager manager)
        {
            this.manager = manager;
        }

        public void Add(Command command)
        {
            command.Manager = manager;
            Add(command.Name, command);
        }
    }

    /// <summary>
    /// A named action with an execute handler and an optional update handler. Value carries what the
    /// instance or event that ran it hands on: a recent-file label's Tag, or the event's arguments.
    /// </summary>
    public class Command
    {
        public delegate void ExecuteHandler(Command cmd);
        public delegate void UpdateHandler(Command cmd);

        private readonly ExecuteHandler execute_handler;
        private readonly UpdateHandler update_handler;
        private readonly CommandInstances command_instances;

        public Command(string name, ExecuteHandler execute_handler, UpdateHandler update_handler)
        {
            Name = name;
            Enabled = true;
            this.execute_handler = execute_handler;
            this.update_handler = update_handler;
            command_instances = new CommandInstances(this);
        }

        public string Name { get; private set; }
        public bool Enabled { get; set; }
        public object Value { get; set; }
        public CommandManager Manager { get; internal set; }
        public CommandInstances CommandInstances { get { return command_instances; } }

        public void Execute()
        {
            if (execute_handler != null)
                execute_handler(this);
        }

        internal void ProcessUpdates()
        {
            if (update_handler == null)
                return;
            update_handler(this);
            command_instances.SetEnabled(Enabled);
        }

        /// <summary>
        /// Runs the command when the named event of the target is raised; Value is the event's
        /// arguments.
        /// </summary>
        public void CreateEventHandler(object target, Type type, string event_name)
        {
            EventInfo event_info = type.GetEvent(event_name);
            MethodInfo handler = typeof(Command).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            event_info.AddEventHandler(target, Delegate.CreateDelegate(event_info.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            Value = e;
            Execute();
        }
    }

    /// <summary>
    /// The bar items, navigation items and controls that run one command.
    /// </summary>
    public class CommandInstances
    {
        private readonly Command command;
        private readonly List<object> instances = new List<object>();

        internal CommandInstances(Command command)
        {
            this.command = command;
        }

        public int Count { get { return instances.Count; } }

        public void Add(object instance)
        {
            if (instance is BarItem)
                ((BarItem)instance).ItemClick += OnItemClick;
            else if (instance is NavBarItem)
                ((NavBarItem)instance).LinkClicked += OnLinkClicked;
            else if (instance is Control)
                ((Control)instance).Click += OnControlClick;
            instances.Add(instance);
        }

        public void Remove(object instance)
        {
            if (!instances.Remove(instance))
                return;
            if (instance is BarItem)
                ((BarItem)instance).ItemClick -= OnItemClick;
            else if (instance is NavBarItem)
                ((NavBarItem)instance).LinkClicked -= OnLinkClicked;
            else if (instance is Control)
                ((Control)instance).Click -= OnControlClick;
        }

        internal void SetEnabled(bool enabled)
        {
            foreach (object instance in instances)
            {
                if (instance is BarItem)
                    ((BarItem)instance).Enabled = enabled;
                else if (instance is NavBarItem)
                    ((NavBarItem)instance).Enabled = enabled;
                else if (instance is Control)
                    ((Control)instance).Enabled = enabled;
            }
        }

        private void OnItemClick(object sender, ItemClickEventArgs e)
        {
            command.Value = null;
            command.Execute();
        }

        private void OnLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            command.Value = null;
            command.Execute();
        }

        private void OnControlClick(object sender, EventArgs e)
        {
            command.Value = ((Control)sender).Tag;
            command.Execute();
        }
    }
}
