using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;

namespace GSMDevice
{
	/// <summary>
	/// Provides interface to SQLite database with native device data and its relations.
	/// </summary>
	public class GsmDeviceDB : SQLiteConnection
	{
		/// <summary>
		/// Static so that one lock serializes database access from every GsmDeviceDB instance.
		/// </summary>
		static object dbLocker = new object();
        public static string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "gsm_device.db3");

        /// <summary>
        /// Applied per device.
        /// </summary>
        public const int MAX_LOG_LENGTH = 100; //maximum records in log table

		/// <summary>
		/// Table of all devices.
		/// </summary>
		public TableQuery<Device> tblDevices { get { return this.Table<Device>(); } }
		/// <summary>
		/// Table of all commands.
		/// </summary>
		public TableQuery<Command> tblCommands { get { return this.Table<Command>(); } }
		/// <summary>
		/// Table of all phones.
		/// </summary>
		public TableQuery<GsmNumber> tblGsmNumbers { get { return this.Table<GsmNumber>(); } }
        /// <summary>
        /// Table of log message.
        /// </summary>
        public TableQuery<LogMessage> tblLog { get { return this.Table<LogMessage>(); } }

        /// <summary>
        /// False stores DateTime values as text rather than ticks. CreateTable creates each table
        /// if it is missing, so opening an existing file keeps its rows.
        /// </summary>
        public GsmDeviceDB() : base(dbPath, false)
		{
			CreateTable<Device>();
			CreateTable<Command>();
			CreateTable<GsmNumber>();
			CreateTable<LogMessage>();
		}

		/// <summary>
		/// Selects all devices from database, links all numbers and commands.
		/// </summary>
		public List<Device> GetDevices()
		{
			lock (dbLocker)
			{
				var res = tblDevices.ToList();
				// All numbers and commands are read once and then split per device, instead of
				// being queried for each device.
				var numAll = tblGsmNumbers.ToList();
				var cmdAll = tblCommands.OrderBy(c => c.OrderNum).ToList();
				foreach (var dev in res)
				{
					dev.GsmNumbers = numAll.Where(num => num.DeviceId == dev.Id).ToList();
					// Where keeps the OrderNum order of cmdAll, so each device's commands stay
					// sorted.
					dev.Commands = cmdAll.Where(cmd => cmd.DeviceId == dev.Id).ToList();
				}
				return res;
			}
		}

		/// <summary>
		/// Insert Device object into database.
		/// </summary>
		/// <param name="dev">Device object for insert.</param>
		public int InsertDevice(Device dev)
		{
			lock (dbLocker)
			{
				return Insert(dev);
			}
		}

		/// <summary>
		/// Update Device object parameters into database.
		/// </summary>
		/// <param name="device">Device object for update.</param>
		public int UpdateDevice(Device device)
		{
			lock (dbLocker)
			{
				return Update(device);
			}
		}

		/// <summary>
		/// Remove Device object from database.
		/// </summary>
		/// <param name="device">Device object for remove.</param>
		public int DeleteDevice(Device device)
		{
			lock (dbLocker)
			{
				// Commands, numbers and log rows of the device are removed before the device
				// itself, all under one lock.
				Execute("DELETE FROM Commands WHERE DeviceId=?", new object[] { device.Id });
				Execute("DELETE FROM GsmNumbers WHERE DeviceId=?", new object[] { device.Id });
				Execute("DELETE FROM Log WHERE DeviceId=?", new object[] { device.Id });
				return Delete<Device>(device.Id);
			}
		}

		/// <summary>
		/// Insert GsmNumber object into database.
		/// </summary>
		/// <param name="phone">GsmNumber object for insert.</param>
		public int InsertGsmNumber(GsmNumber phone)
		{
			lock (dbLocker)
			{
				return Insert(phone);
			}
		}

		/// <summary>
		/// Update GsmNumber object parameters into database.
		/// </summary>
		/// <param name="phone">GsmNumber object for update.</param>
		public int UpdateGsmNumber(GsmNumber phone)
		{
			lock (dbLocker)
			{
				return Update(phone);
			}
		}

		/// <summary>
		/// Remove GsmNumber object from database.
		/// </summary>
		/// <param name="phone">GsmNumber object for remove.</param>
		public int DeleteGsmNumber(GsmNumber phone)
		{
			lock (dbLocker)
			{
				// Commands that used this number are set to 0 on both sides before the row is
				// deleted, so no command keeps the Id of a removed number.
				Execute("UPDATE Commands SET LeftGsmNumId=0 WHERE LeftGsmNumId=?", new object[] { phone.Id });
				Execute("UPDATE Commands SET RightGsmNumId=0 WHERE RightGsmNumId=?", new object[] { phone.Id });
				return Delete<GsmNumber>(phone.Id);
			}
		}

		/// <summary>
		/// Insert Command object into database.
		/// </summary>
		/// <param name="command">Command object for insert.</param>
		public int InsertCommand(Command command)
		{
			lock (dbLocker)
			{
				// Appends after the device's highest OrderNum, so a device's first command gets 1.
				var last = tblCommands.Where(c => c.DeviceId == command.DeviceId).OrderBy(c => c.OrderNum).LastOrDefault();
				int orderNum = (last == null) ? 0 : last.OrderNum;
				command.OrderNum = orderNum + 1;
				return Insert(command);
			}
		}

		/// <summary>
		/// Update Command object parameters into database.
		/// </summary>
		/// <param name="command">Command object for update.</param>
		public int UpdateCommand(Command command)
		{
			lock (dbLocker)
			{
				return Update(command);
			}
		}

		/// <summary>
		/// Remove Command object from database.
		/// </summary>
		/// <param name="cmd">Command object for remove.</param>
		public int DeleteCommand(Command cmd)
		{
			lock (dbLocker)
			{
				return Delete(cmd);
			}
		}

		/// <summary>
		/// Changes Command object order number.
		/// </summary>
		/// <param name="command">Command object that order changes.</param>
		/// <param name="newOrderNum">New command order number.</param>
		public List<Command> ChangeCmdOrderNum(Command command, int newOrderNum)
		{
			// The neighbours are shifted before the moved command gets its new number, because the
			// moved command's old number lies outside both shift ranges but its new one does not.
			// Moving from 2 to 5 turns 3, 4 and 5 into 2, 3 and 4, then the command gets 5. Moving
			// from 5 to 2 turns 2, 3 and 4 into 3, 4 and 5.
			lock (dbLocker)
			{
				if (command.OrderNum < newOrderNum)
				{
					Execute("UPDATE Commands SET OrderNum=OrderNum-1 WHERE DeviceId=? AND OrderNum<=? AND OrderNum>?", command.DeviceId, newOrderNum, command.OrderNum);
				}
				else if (command.OrderNum > newOrderNum)
				{
					Execute("UPDATE Commands SET OrderNum=OrderNum+1 WHERE DeviceId=? AND OrderNum>=? AND OrderNum<?", command.DeviceId, newOrderNum, command.OrderNum);
				}
				// This is set by Id, so it runs last and the shift cannot move it again. An equal
				// old and new number changes no other row.
				Execute("UPDATE Commands SET OrderNum=? WHERE Id=?", newOrderNum, command.Id);

				// Returns the device's commands in their new order so the caller can redraw them.
				return tblCommands.Where(c => c.DeviceId == command.DeviceId).OrderBy(c => c.OrderNum).ToList();
			}
		}

		/// <summary>
		/// Inset log message into database.
		/// </summary>
		/// <param name="logMsg">Log message object for insert.</param>
		public int InsertLogMessage(LogMessage logMsg)
		{
			lock (dbLocker)
			{
				return Insert(logMsg);
			}
		}

        /// <summary>
        /// Gets log messages from database for N last.
        /// Deletes extra logs from database.
        /// </summary>
        public List<LogMessage> GetLogForDevice(int deviceId)
        {
            // Each device keeps at most MAX_LOG_LENGTH rows. Rows whose Id is below the first kept
            // row are deleted, and at most the last 50 rows are returned.
            lock (dbLocker)
            {
                IEnumerable<LogMessage> msgs = tblLog.Where(l => l.DeviceId == deviceId);
                int cnt = msgs.Count();
                if (cnt > MAX_LOG_LENGTH)
                {
                    // With 130 rows this skips 30, and the 31st row's Id becomes the bound for the
                    // delete.
                    msgs = msgs.Skip(cnt - MAX_LOG_LENGTH).ToList();
                    var first = msgs.First().Id;

                    Execute("DELETE FROM Log WHERE DeviceId=? AND Id<?", deviceId, first);
                }
                return msgs.Skip(Math.Max(0, msgs.Count() - 50)).ToList();
            }
        }

        /// <summary>
        /// Searches last phone number match given parameter from database.
        /// </summary>
        public GsmNumber FindGsmNumber(string phoneNum)
        {
            lock (dbLocker)
            {
                // Only the first stored number that ends with the given digits is returned, even
                // if several match.
                return tblGsmNumbers.FirstOrDefault(n => n.Number.EndsWith(phoneNum));
            }
        }

        /// <summary>
        /// Checks if any command uses given gsm number.
        /// </summary>
        public bool CheckGsmNumberIsUsed(int phoneId)
        {
            lock (dbLocker)
            {
                // A number counts as used when it appears on either the left or the right button.
                return tblCommands.FirstOrDefault(c => (c.LeftGsmNumId == phoneId) || (c.RightGsmNumId == phoneId)) != null;
            }
        }
        /// <summary>
        /// Clear log for specified device.
        /// </summary>
        public int ClearLogForDevice(int deviceId)
        {
            lock (dbLocker)
            {
                return Execute("DELETE FROM Log WHERE DeviceId=?", deviceId);
            }
        }
    }


	/// <summary>
	/// Devices repository.
	/// </summary>
	public static class DevicesRepository
	{
		static GsmDeviceDB db;

		/// <summary>
		/// All repository calls share this single connection.
		/// </summary>
		static DevicesRepository()
		{
			db = new GsmDeviceDB();
		}

		/// <summary>
		/// Load device objects from internal database.
		/// </summary>
		public static List<Device> GetDevices()
		{
			return db.GetDevices();
		}

		/// <summary>
		/// Adds specified Device object to internal database.
		/// </summary>
		/// <param name="device">A Device object for adding.</param>
		public static int InsertDevice(Device device)
		{
			return db.InsertDevice(device);
		}

		/// <summary>
		/// Updates specified Device object on internal database.
		/// </summary>
		/// <param name="device">A Device object for updating.</param>
		public static int UpdateDevice(Device device)
		{
			return db.UpdateDevice(device);
		}

		/// <summary>
		/// Deletes specified Device object from internal database.
		/// </summary>
		/// <param name="device">A Device object for deleting.</param>
		public static int DeleteDevice(Device device)
		{
			return db.DeleteDevice(device);
		}

		/// <summary>
		/// Adds specified GsmNumber object to internal database.
		/// </summary>
		/// <param name="phone">A GsmNumber object for adding.</param>
		public static int InsertGsmNumber(GsmNumber phone)
		{
			return db.InsertGsmNumber(phone);
		}

		/// <summary>
		/// Updates specified GsmNumber object on internal database.
		/// </summary>
		/// <param name="phone">A GsmNumber object for updating.</param>
		public static int UpdateGsmNumber(GsmNumber phone)
		{
			return db.UpdateGsmNumber(phone);
		}

        /// <summary>
        /// Deletes specified GsmNumber object from internal database.
        /// </summary>
        /// <param name="phone">A GsmNumber object for deleting.</param>
        internal static int DeleteGsmNumber(GsmNumber phone)
		{
			return db.DeleteGsmNumber(phone);
		}

		/// <summary>
		/// Adds specified Command object to internal database.
		/// </summary>
		/// <param name="command">A Command object for adding.</param>
		public static int InsertCommand(Command command)
		{
			return db.InsertCommand(command);
		}

		/// <summary>
		/// Updates specified Command object on internal database.
		/// </summary>
		/// <param name="command">A Command object for updating.</param>
		public static int UpdateCommand(Command command)
		{
			return db.UpdateCommand(command);
		}

		/// <summary>
		/// Deletes specified Command object from internal database.
		/// </summary>
		/// <param name="command">A Command object for deleting.</param>
		public static int DeleteCommand(Command command)
		{
			return db.DeleteCommand(command);
		}

        /// <summary>
        /// Changes Command object order number.
        /// </summary>
        /// <param name="command">Command object that order changes.</param>
        /// <param name="newOrderNum">New command order number.</param>
        public static List<Command> ChangeCmdOrderNum(Command command, int newOrderNum)
		{
			return db.ChangeCmdOrderNum(command, newOrderNum);
		}

        /// <summary>
        /// Adds specified LogMessage object to internal database.
        /// </summary>
        /// <param name="logMsg">An object for add.</param>
        public static int InsertLogMessage(LogMessage logMsg)
		{
			return db.InsertLogMessage(logMsg);
		}

        /// <summary>
        /// Gets all log messages for device.
        /// </summary>
        public static List<LogMessage> GetLogForDevice(int deviceId)
        {
            return db.GetLogForDevice(deviceId);
        }

        /// <summary>
        /// Find GSM number match specfied phone number.
        /// </summary>
        /// <param name="phoneNum">Phone number to look up.</param>
        /// <returns>GsmNumber object or null.</returns>
        public static GsmNumber FindGsmNumber(string phoneNum)
        {
            // Input must parse as UInt64 and be at least 10 characters long, otherwise null is
            // returned without a database query.
            ulong fn;
            var ok = UInt64.TryParse(phoneNum, out fn);
            if (!ok || phoneNum.Length < 10) return null;

            // Only the last 9 characters are compared, so a stored number matches however its
            // beginning is written. For "89161234567" the lookup uses "161234567".
            var num = phoneNum.Substring(phoneNum.Length - 9, 9);

            return db.FindGsmNumber(num);
        }

        /// <summary>
        /// Generates fake device objects for demostration.
        /// </summary>
        public static List<Device> GetFakeDevices()
        {
            var devices = new List<Device>();
            var r = new Random();
            for (int i = 1; i < 8; i++)
            {
                var device = new Device()
                {
                    Id = i,
                    Name = "Устройство GSM " + i
                };
                devices.Add(device);

                // Gives 1 or 2 numbers, because the upper bound is exclusive.
                int gsmNumCount = r.Next(1, 3);
                for (int j = 0; j < gsmNumCount; j++)
                {
                    // Each random byte is written as three digits, so 0 becomes "000", and every
                    // number gets nine digits after the prefix.
                    var digits = new byte[3];
                    r.NextBytes(digits);
                    // Ids of the form i * 10 + j stay unique while j stays below 10.
                    var phone = new GsmNumber() { Id = i * 10 + j, DeviceId = device.Id, Number = "+79" + digits.Select(b => b.ToString("d3")).Aggregate((x, y) => x + y) };
                    device.GsmNumbers.Add(phone);
                }

                int cmdCount = r.Next(1, 5);
                for (int j = 0; j < cmdCount; j++)
                {
                    // numIdx is 1-based, so the list is indexed with numIdx - 1.
                    int numIdx = r.Next(1, gsmNumCount + 1);
                    var useRightButton = r.Next(2) == 1;//return true and false randomly
                    var cmd = new Command()
                    {
                        Id = i * 10 + j,
                        DeviceId = device.Id,
                        LeftGsmNumId = device.GsmNumbers[numIdx - 1].Id,
                        LeftName = "LeftCmd" + j,
                        LeftText = "LeftCmdText",
                        UseRightButton = useRightButton
                    };
                    numIdx = r.Next(1, gsmNumCount + 1);
                    if (useRightButton)
                    {
                        cmd.RightGsmNumId = device.GsmNumbers[numIdx - 1].Id;
                        cmd.RightName = "RightCmd" + j;
                        cmd.RightText = "RightCmdText";
                    }
                    device.Commands.Add(cmd);
                }

                int msgCnt = r.Next(4, 50);
                for (int j = 0; j < msgCnt; j++)
                {
                    // Gives 0, 1 or 2, which is cast to LogMessageType for the text.
                    int mt = r.Next(1, 4) - 1;
                    device.LogMessages.Add(new LogMessage()
                    {
                        Id = i * 100 + j,
                        DeviceId = device.Id, 
                        MessageType = mt, 
                        Message = ((LogMessageType)mt).ToString()
                    });
                }
            }
            return devices;
        }

        /// <summary>
        /// Checks if any command uses given gsm number.
        /// </summary>
        public static bool CheckGsmNumberIsUsed(int phoneId)
        {
            return db.CheckGsmNumberIsUsed(phoneId);
        }
        /// <summary>
        /// Clear log messages for specified device.
        /// </summary>
        internal static void ClearLogForDevice(int deviceId)
        {
            db.ClearLogForDevice(deviceId);
        }
    }
}
