/*
 * Defines the rows of the Commands, Log, GsmNumbers and Devices tables for the SQLite library,
 * linked by their DeviceId columns. Properties marked Ignore live only in memory. These are the
 * IsEdited flags that the edit screens set and a device's three lists, which the constructor
 * creates empty.
 */
using System;
using System.Collections.Generic;

using SQLite;

namespace GSMDevice
{
	//Команды
	[Table("Commands")]
	public class Command
	{
		[PrimaryKey, AutoIncrement]
		public int Id {get; set;}
		public int DeviceId {get; set;}
		/// <summary>
		/// Holds one of the CommandTypes values, which is also the position in the command type
		/// spinner.
		/// </summary>
		public int CommandType {get; set;}
		/// <summary>
		/// The command's position in its device's list, changed through the repository when a row
		/// is dragged in the edit list.
		/// </summary>
		public int OrderNum {get; set;}
		public string LeftName {get; set;}
		public int LeftGsmNumId {get; set;}
		public string LeftText {get; set;}
		public Boolean UseRightButton {get; set;}
		public string RightName {get; set;}
		public int RightGsmNumId {get; set;}
		public string RightText {get; set;}

		[Ignore]
		public bool IsEdited {get; set;}

		//Типы команд (значения CommandType)
		public static class CommandTypes
		{
			/// <summary>
			/// Phone commands hide the number spinners in the editor and are saved with both number
			/// ids set to 0.
			/// </summary>
			public const int Command = 0;
			public const int Phone = 1;
		}
	}

	//Типы сообщений журнала
	public enum LogMessageType
	{
		Sended = 0,
		Incoming = 1,
		Error = 2
	}

	//Сообщения
	[Table("Log")]
	public class LogMessage
	{
		[AutoIncrement, PrimaryKey]
		public int Id {get; set;}
		public int DeviceId {get; set;}
		public DateTime dt {get; set;}
		public int MessageType {get; set;}
		public string Message {get; set;}
	}

	[Table("GsmNumbers")]
	public class GsmNumber
	{
		[PrimaryKey, AutoIncrement]
		public int Id {get; set;}
		public int DeviceId {get; set;}
		public string Number {get; set;}

		[Ignore]
		public bool IsEdited {get; set;}
	}

	//Устройства
	[Table("Devices")]
	public class Device
	{
		public Device() {
			GsmNumbers = new List<GsmNumber>();
			Commands = new List<Command>();
			LogMessages = new List<LogMessage>();
		}

		[PrimaryKey, AutoIncrement]
		public int Id {get; set;}
		public string Name {get; set;}
		public bool InterceptSms {get; set;}
		public int OrderNum {get; set;}

		[Ignore]
		public List<GsmNumber> GsmNumbers {get; set;}
		[Ignore]
		public List<Command> Commands {get; set;}
		[Ignore]
		public List<LogMessage> LogMessages {get; set;}
		[Ignore]
		public bool IsEdited {get; set;}
	}        
}
