using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Globalization;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace RalraNor.Gear.SpiralBevelGear.Plot
{
	/// <summary>
	/// Client for the plotting server. Every command is one ASCII line ending in CR-LF, sent on
	/// socketClient, so a connect must succeed before any drawing call.
	/// </summary>
	public class BevelPlotServer 
	{        
		private bool   boolAlreadyConnected;
		public Socket  socketClient;
		private string stringServerFileName;
		private byte[] byteArray;

		[DllImport("Kernel32.dll",EntryPoint="CreateEvent",CharSet=CharSet.Auto)]
			private static extern IntPtr CreateEvent(IntPtr lpEventAttributes,bool bManualReset,bool bInitialState,string lpName);
		[DllImport("Kernel32.dll",EntryPoint="WaitForSingleObject",CharSet=CharSet.Auto)]		
			private static extern uint WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);
		[DllImport("user32.dll")]
		private static extern int FindWindow(string strclassName, string strWindowName);
		private ASCIIEncoding encoding = new ASCIIEncoding();

		public BevelPlotServer()
		{
            
		}

        public BevelPlotServer(string stringServerFileName)
		{
			this.stringServerFileName = stringServerFileName;
			// This constructor connects at once, so the file name must already hold the server
			// path.
			ConnectServer();
		}

		public string ServerFileName
		{
			get
			{
				return this.stringServerFileName;
			}
			set
			{
				this.stringServerFileName = value;
			}
		}

		public bool ConnectServer()
		{
			return connectServer();
		}

		private bool connectServer()
		{
			// The match is case-sensitive and needs at least one character before the name, such
			// as a directory, because a name at index 0 gives 0 and is refused. Any other name
			// returns false without connecting.
			if(stringServerFileName.IndexOf("Plosrv.exe")>0)
			{
				int iPort = 2004;

				

				// The server is started only when no PloSrv process is running. Otherwise the
				// existing one is reused.
				if (ServerProcesses().Length==0)
				{
					
					// The event is created before the server starts, and its name is passed on the
					// command line so the started server can signal it when ready.
					IntPtr myhandle = BevelPlotServer.CreateEvent(IntPtr.Zero,true,false,"47111174");
					this.socketClient = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
					IPAddress serverIpAdress = IPAddress.Parse("127.0.0.1");
					System.Diagnostics.Process theDaemonProcess;					
					theDaemonProcess = Process.Start(new ProcessStartInfo(stringServerFileName,"Quindos6 PloSrv 47111174"){WorkingDirectory=System.IO.Path.GetDirectoryName(stringServerFileName)});

					// This waits up to 10 seconds for that signal. The result does not stop the
					// connect that follows.
					uint ret = WaitForSingleObject(myhandle,10000);    // wait max. 10 seconds
					if (ret !=0)
					{
					}
					RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(@"Software\DRARENO\Quindos6\Quindos\Environments\PloSrv\PloSrv");
					// The port is the text after the last space. The default " 2004" gives port
					// 2004, and Convert.ToInt32 accepts the leading space.
					string stringServerAdress = registryKey.GetValue("ServerAddress", " 2004").ToString();
					iPort = Convert.ToInt32(stringServerAdress.Substring(stringServerAdress.LastIndexOf(" ")));

					IPEndPoint remoteEP = new IPEndPoint(serverIpAdress.Address,iPort);
					this.socketClient.Connect(remoteEP);
				}
				else
				{
					// This flag keeps a second call from opening a new socket to a server that is
					// already running.
					if(!boolAlreadyConnected)
					{
						RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(@"Software\DRARENO\Quindos6\Quindos\Environments\PloSrv\PloSrv");
						string stringServerAdress = registryKey.GetValue("ServerAddress", " 2004").ToString();
						iPort = Convert.ToInt32(stringServerAdress.Substring(stringServerAdress.LastIndexOf(" ")));

						this.socketClient = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
						IPAddress serverIpAdress = IPAddress.Parse("127.0.0.1");
						IPEndPoint remoteEP = new IPEndPoint(serverIpAdress.Address,iPort);
						this.socketClient.Connect(remoteEP);
					}
				}
				boolAlreadyConnected = true;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// The running PloSrv processes. Under Mono the server runs as "mono Plosrv.exe", so its process
		/// name is mono's: there it is found by the program file on its command line.
		/// </summary>
		private static Process[] ServerProcesses()
		{
			ArrayList found = new ArrayList(Process.GetProcessesByName("PloSrv"));
			if (found.Count == 0 && System.IO.Directory.Exists("/proc"))
				foreach (Process p in Process.GetProcesses())
					try { foreach (string arg in System.IO.File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0'))
						if (String.Compare(System.IO.Path.GetFileNameWithoutExtension(arg), "PloSrv", true) == 0 && arg.EndsWith(".exe")) { found.Add(p); break; } }
					catch (Exception) { }
			return (Process[])found.ToArray(typeof(Process));
		}

		public bool CloseServer()
		{
			return closeServer();
		}

		private bool closeServer()
		{
			Process[] theProcesses;
			theProcesses = ServerProcesses();
			foreach(Process ThisProcess in theProcesses)
			{
				// Each process gets up to 500 ms to exit and is then killed either way.
				ThisProcess.WaitForExit(500);
				ThisProcess.Kill();
				ThisProcess.Close();
			}
			return true;
		}

		public bool LoadFrame(string strXMLFrameName)
		{
			strXMLFrameName = "LoadFrame  " + strXMLFrameName + "\r\n";
			byteArray   =  new byte[strXMLFrameName.Length];
			this.socketClient.Send(encoding.GetBytes(strXMLFrameName));
			return true;
		}

		public bool SetMargins(int pageNo, float left, float right, float top, float bottom)
		{			
			return setMargins(pageNo, left, right, top, bottom);
		}

		private bool setMargins(int pageNo, float left, float right, float top, float bottom)
		{
			string stringPlotterCommand = "SetMargins " + pageNo.ToString() + "," +
				left.ToString(CultureInfo.InvariantCulture) + "," + right.ToString(CultureInfo.InvariantCulture) + "," + top.ToString(CultureInfo.InvariantCulture) + "," + bottom.ToString(CultureInfo.InvariantCulture) +
				"\r\n";

			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public void SetFocus()
		{
			string stringPlotterCommand = "SetFocus" +"\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
		}

		public void SelPage(int PageNo, int mode)
		{
			string stringPlotterCommand = "SelPage " + PageNo.ToString() + " " + mode.ToString() + "\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));			

		}

		public void Sync(int tag)
		{
			string stringPlotterCommand = "Sync " + tag.ToString() + "\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));				
		}

		public void SetContainerProps(int contNr,int pageCount,int rotateLeft)
		{
			string stringPlotterCommand = "SetContainerProps " + contNr.ToString()
					+ " " + pageCount.ToString() + " " + rotateLeft.ToString() + " \r\n" ; 

			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));				
		}

		public bool DelPage(int index)
		{
			return delPage(index);
		}

		private bool delPage(int index)
		{
			string stringPlotterCommand = "DelPage " + index.ToString()+"\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public bool DelAllPages()
		{	
			return delAllPages();
		}

		private bool delAllPages()
		{
			string stringPlotterCommand = "DelAllPages"+"\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public bool Disconnect()
		{			
			return disconnect();
		}

		private bool disconnect()
		{
			string stringPlotterCommand = "DisConnect"+"\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public bool AddString(string path, string text, int row, int column)
		{
			return addString(path, text, row, column);
		}

		private bool addString(string path, string text, int row, int column)
		{
			text = "AddString  \"" + path  + "\",\"" 
				+ text + "\"," + row.ToString() +
				"," + column.ToString() + "\r\n";
			this.byteArray =  new byte[text.Length];
			this.socketClient.Send(encoding.GetBytes(text));
			return true;
		}

		public bool DrawLine(string path, string pen, float x1, float y1, float x2, float y2)
		{
			return drawLine(path, pen, x1, y1, x2, y2);
		}

		private bool drawLine(string path, string pen, float x1, float y1, float x2, float y2)
		{
			string stringPlotterCommand = "DrawLine  \"" + path  + "\",\"" + pen + "\"," + x1.ToString(CultureInfo.InvariantCulture) +
				"," + y1.ToString(CultureInfo.InvariantCulture) + "," + x2.ToString(CultureInfo.InvariantCulture) + "," + y2.ToString(CultureInfo.InvariantCulture) + "\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public bool DrawString(string path, string text, float x, float y, float w, float h, 
						float phi, string fnt, float fsz, string color, int align, int merge, int flags)
		{
			return drawString(path, text, x, y, w, h, phi, fnt, fsz, color, align, merge, flags);
		}
		private bool drawString(string path, string text, float x, float y, float w, float h, 
						float phi, string fnt, float fsz, string color, int align, int merge, int flags)
		{
			// Only path, text, x, y, w and phi reach the command. Height, font, size, colour,
			// align, merge and flags are sent as the fixed values written here.
			text = "DrawString  \"" + path  + "\",\"" + text  + "\"," 
					+ x.ToString(CultureInfo.InvariantCulture) + "," + y.ToString(CultureInfo.InvariantCulture) + ", " + w.ToString(CultureInfo.InvariantCulture) 
					+ ", 5, "+ phi.ToString(CultureInfo.InvariantCulture) +", \"AR\", 3, \"Black\", 131073, 0\r\n";

			byteArray =  new byte[text.Length];
			this.socketClient.Send(encoding.GetBytes(text));
			return true;
		}

		#region Binary Encoding Functions


		//
		//	Turn a bit on in a buffer, bit addressing is the same that
		//	is of the platform in use.
		//
		private void BSet(ref byte bits, int bp)
		{
			//	sneaky thing here, convert to int first go get 
			// result to byte without overflow exception.

			char j = (char)(1 << bp);
			// Going through char keeps the shift result out of byte arithmetic. Then bits | j fits
			// in a byte for bp 0..7.
			bits = (byte)(bits|j);
		}

		public bool IsBadChar(byte ch)
		{	return (ch==0x0A || ch==0x22);
		}
		//
		//	******* The Binary encoding function *************
		//
		public void BinEncode(ref byte[] s)
		{
			// [in stage]

			//	I want the binary strings to be represented
			//	in an ascii form devoid of CR-LF combos. 
			//	The escaping strategy is to move bit 7 from 
			//	the character value into a mask that will accompany
			//	the character value within the new source string.
			//	Note: characters are taken in chars of 7 bits each. 

			//	s is source/target array, slen is its initial;
			//	its length will increase during the processing.

			int slen=s.Length;
			// There is one mask byte for each 7 source bytes, rounded up, plus 5 bytes: 4 hold the
			// length and 1 holds the flags for them. For example, slen = 48 gives 6, then 7 after
			// rounding, then 12, so tlen = 60.
			int	mg = slen/7;		//	chop string into 7 bit chunks count
			if(slen%7 != 0) mg += 1;	//	count fragment residue, round for final fit
			mg += 5;				//	add 5 chars mask length calc to the mask

			//	the length of the big string will be
			//	its original count plus the mask count (m)

			int tlen = slen+mg;

			// The array is grown so the copied data has room for the mask. The caller's reference
			// now points to the new array.
			byte[] ntarget=new byte[s.Length + mg];

			s.CopyTo(ntarget,0);	// ntarget array length = slen+mg!
			s = ntarget;

			// Save bit chars.
			byte[] work=s;

			// Destination array.
			byte[] results=new byte[tlen];

			//
			//	Loop over each char in the stream,
			//	Process 7 bits for each char, save 
			//	the extracted bit in the accumulator mask.
			//	fill mask till it is used up, repeat the
			//	process till the last bit is removed.
			//
			int	b=0;	// Bit pointer 0..6
			int	i=0;	// Mask byte pointer 0..(slen+mg-1)
			// The bad bytes, 0x0A and 0x22, are raised by one to 0x0B and 0x23, and the mask bit b
			// records that. The decoder must lower those bytes again to restore them.
			for (int cp = 0;cp < slen;cp++)
			{	// Some char values have to be modified (bit 7) 
				// to avoid delimiter collision.
				// This is done so in the working array, and than
				// transfered to results on exit for post processing.

				if(IsBadChar(work[cp]))
				{	//	set the bit in the accumulated mask
					//	bit 7 is already cleared in mask space.
					//	we clear it in dest array later
					BSet(ref results[slen+i],b);
					//	increment bit 7 in the char data stream
					work[cp]++;
				}
				//	move from low to high bits in char
				b++;
				// if all bits used in work byte
				if(b == 7)
				{	// Check accumulated mask to see if
					// bit 7 has to be on when putting into accumulator.
					if(IsBadChar(results[slen+i])) 
					{	BSet(ref results[slen+i],7);
					}
					//	If filled accumulating multby store it.
					//	store a filled accumulator
					i++; // accumulator/mask number is counted
					// Each mask byte covers bits 0..6 for 7 source bytes, so bit 7 stays free for
					// escaping the mask byte itself.
					b=0; // clear w bitcount nth place to lowest bit
				}
			}

			//	if fragment residue in accumulator we store it, it is not full
			if(b != 0 && IsBadChar(results[slen+i]))
				BSet(ref results[slen+i],7);

			// transfer modified work data back into results array.
			Buffer.BlockCopy(s,0,results,0,slen);

			// Store the number of bytes after the mask data
			// to be able to reutrun the same size buffer.
			byte[]lenarr = BitConverter.GetBytes(slen);
			// The source length goes in bytes tlen-5..tlen-2 in BitConverter order, little-endian
			// on Windows. The decoder uses it to recover the original size.
			for (int cp = 0; cp < 4; cp++)
			{
				results[tlen-5 + cp] = lenarr[cp];
			}

			// Check the end of mask string if there is a bad char
			work=results;
			b=0;
			// Also need to protect CR-LF in lenarr.
			for (int cp = 0;cp < 4; cp++)
			{	// !!! does not encode high bit in accumulator !!!!
				// !!! This is only the lenght of the following mask, always hiBit off!!!
				if(IsBadChar(work[tlen-5+cp]))
				{	// set the bit in the accumulated mask
					// bit 7 is already cleared in mask space.
					// we clear it in dest array later
					BSet(ref results[tlen-1],b);
					// increment bit 7 in the char data stream
					work[tlen-5+cp]++;
				}				
				// Bits 0..3 of the last byte record which of the 4 checked bytes were raised.
				b++;
			}

			// Finally make the mask data itself CR-LF-proof.
			BSet(ref results[tlen-1],7);

			// the new data block is in results buffer
			s = results;
		}
		#endregion

		public bool DrawCurve(CurveStyle styleCurve, string path, float x, float y, 
							string curveName,CurveColors colorCurve,ArrayList arraylist)
		{
			return drawCurve(styleCurve,path,x,y,curveName,colorCurve,arraylist);
		}
		private bool drawCurve(CurveStyle styleCurve, string path, float x, float y, 
							string curveName,CurveColors colorCurve,ArrayList arraylist)
		{
			// AddCurve defines the curve. AddPoints then ends with '&' so its data continues on
			// the next line.
			string stringPlotterCommand = "AddCurve \"" + path  + "\"," + x.ToString(CultureInfo.InvariantCulture) + "," 
									+ y.ToString(CultureInfo.InvariantCulture) + ", \"" + curveName + "\", 0, 2" + "\r\n";

			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));

			stringPlotterCommand = "AddPoints \"" + path  + "\"," + x.ToString(CultureInfo.InvariantCulture) + "," 
						+ y.ToString(CultureInfo.InvariantCulture) + ", \"" + curveName + "\",&" ;

			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));

			// The encoded binary goes between an opening quote here and a closing quote after it.
			// BinEncode removes 0x0A and 0x22, so the data cannot end the line or the quoted
			// string early.
			stringPlotterCommand = "\r\n\"";
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));                 
			
			int curveLength = arraylist.Count;
			LPoint	lp = new LPoint();
			// This unmanaged buffer holds one LPoint at a time and is freed after the loop.
			IntPtr pointBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(lp));

			byteArray =  new byte[curveLength*Marshal.SizeOf(lp)];

			for (int y1=0;y1<curveLength;y1++)
			{
				lp = (LPoint)arraylist[y1];
				
				Marshal.StructureToPtr(lp,pointBuffer,true); 
				// The copy stride of 48 must equal Marshal.SizeOf(LPoint), because the array is
				// sized with SizeOf but indexed in steps of 48.
				for (int i=0;i<48;i++)
				{
					byteArray[48*y1+i] = Marshal.ReadByte(pointBuffer,i);
				}
			}
			Marshal.FreeHGlobal(pointBuffer);
			// After this call, byteArray is the longer encoded array, so its length is not
			// curveLength*48.
			BinEncode(ref byteArray);

			this.socketClient.Send(byteArray);
			stringPlotterCommand = "\"\r\n";

			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));                 
			

			// Bar charts send the style's numeric value in the attribute list. All other styles
			// send fixed attributes with only the colour varying.
			if (styleCurve == CurveStyle.BarChart)
				stringPlotterCommand = "SetCurveAtt \"" + path  + "\"," + x.ToString(CultureInfo.InvariantCulture) + "," 
									+ y.ToString(CultureInfo.InvariantCulture) + ", \"" + curveName + "\", 1, 1, 1, 1," 
                                    + ((int)colorCurve).ToString() + ", 3, 0, 1," + Convert.ToInt32(styleCurve).ToString() + ", 0\r\n";
			else
				stringPlotterCommand = "SetCurveAtt \"" + path  + "\"," + x.ToString(CultureInfo.InvariantCulture) + "," 
					+ y.ToString(CultureInfo.InvariantCulture) + ", \"" + curveName + "\", 10,1, 1, 1," 
					+ Convert.ToInt32(colorCurve).ToString() + ", 0, 0, 0, 1, 0\r\n";
			
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public bool SetPScale(string path, float x, float y, int axis, float pscale, float mp, float mr)
		{
			return setPScale(path,  x,  y,  axis,  pscale, mp,  mr);
		}
		private bool setPScale(string path, float x, float y, int axis, float pscale, float mp, float mr)
		{
			string stringPlotterCommand = "SetPScale  \"" + path  + "\"," + x.ToString(CultureInfo.InvariantCulture) +
				"," + y.ToString(CultureInfo.InvariantCulture) + "," + axis.ToString() + "," + pscale.ToString(CultureInfo.InvariantCulture) + "," + mp.ToString(CultureInfo.InvariantCulture) + "," + mr.ToString(CultureInfo.InvariantCulture) + "\r\n";
			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public bool SetFramePScale(string path, int axis, float pscale, float mp, float mr)
		{
			return setFramePScale(path,axis,pscale,mp,mr);
		}
		private bool setFramePScale(string path, int axis, float pscale, float mp, float mr)
		{
			string stringPlotterCommand = "SetFramePScale  \"" + path  + "\"," + axis.ToString() 
								+ "," + pscale.ToString(CultureInfo.InvariantCulture) + "," + mp.ToString(CultureInfo.InvariantCulture) + "," + mr.ToString(CultureInfo.InvariantCulture) + "\r\n";

			byteArray =  new byte[stringPlotterCommand.Length];
			this.socketClient.Send(encoding.GetBytes(stringPlotterCommand));
			return true;
		}

		public void WriteToPlotterServer(string inString)
		{
			inString = inString + "\r\n";
			byteArray =  new byte[inString.Length];
			this.socketClient.Send(encoding.GetBytes(inString));
		}

	}
}
