/*
 * Converts between ten boolean access permissions and one integer in which each permission is a
 * single weight from AccessFlagValueCollections. Value adds up the weights of the flags that are
 * true. ValueToProperty goes the other way: Convert splits an integer into the weights whose bits
 * are all set, and the matching flags are then set on a new instance. Convert sorts the array
 * passed to it in place, so the shared weight table is in descending order after the first decode.
 */
using System;


namespace Base.IIS
{
	public class AccessFlags
	{
		/// <summary>
		/// Public permission switches. Value reads them, and ValueToProperty sets them on the
		/// instance it returns.
		/// </summary>
		public bool AccessRead;
		public bool AccessScript;
		public bool AccessExecute;
		public bool AccessSource;
		public bool AccessWrite;
		public bool AccessNoPhysicalDir;
		public bool AccessNoRemoteExecute;
		public bool AccessNoRemoteRead;
		public bool AccessNoRemoteScript;
		public bool AccessNoRemoteWrite;
		
		/// <summary>
		/// Per-flag weights that start at 0. Value writes a weight here only when its flag is true,
		/// ValueToProperty copies in the decoded weight, and nothing in the class writes 0 back.
		/// </summary>
		int AccessReadValue=0;
		int AccessScriptValue =0 ;
		int AccessExecuteValue = 0 ;
		int AccessSourceValue=0;
		int AccessWriteValue = 0 ;
		int AccessNoPhysicalDirValue = 0 ;
		int AccessNoRemoteExecuteValue=0;
		int AccessNoRemoteReadValue = 0 ;
		int AccessNoRemoteScriptValue = 0 ;
		int AccessNoRemoteWriteValue = 0 ;
		/// <summary>
		/// Weights listed in the same order as the public flags. Each one is a distinct power of
		/// two, so any sum of them decodes to exactly one set of flags.
		/// </summary>
		public int[] AccessFlagValueCollections={ 1, 512,4,16,2,32768,8192,4096,16384,1024};
        



/// <summary>
///AccessRead = 1
///AccessScript = 512
///AccessExecute = 4 
///AccessSource = 16  
///AccessWrite = 2 
///AccessNoPhysicalDir = 32768 
///AccessNoRemoteExecute = 8192
///AccessNoRemoteRead = 4096
///AccessNoRemoteScript = 16384 
///AccessNoRemoteWrite = 1024
/// </summary>
		public int Value()
		{
			if(AccessRead)
			{
				AccessReadValue = 1 ;
			}
			if(AccessScript)
			{
				AccessScriptValue = 512 ;
			}
			if(AccessExecute)
			{
				AccessExecuteValue = 4 ;
			}
			if(AccessSource)
			{
				AccessSourceValue = 16 ;
			}
			if(AccessWrite)
			{
				AccessWriteValue= 2 ;
			}
			if(AccessNoPhysicalDir)
			{
				AccessNoPhysicalDirValue = 32768 ;
			}
			if(AccessNoRemoteExecute)
			{
				AccessNoRemoteExecuteValue = 8192 ;
			}
			if(AccessNoRemoteRead)
			{
				AccessNoRemoteReadValue = 4096 ;
			}
			if(AccessNoRemoteScript)
			{
				AccessNoRemoteScriptValue=16384 ;
			}
			if(AccessNoRemoteWrite)
			{
				AccessNoRemoteWriteValue = 1024 ;
			}
			// With AccessRead, AccessWrite and AccessScript true, the sum is 1 + 2 + 512 = 515.
			// Because the weights are distinct bits, this sum equals their bitwise OR.
			return AccessReadValue+AccessScriptValue+AccessExecuteValue+AccessSourceValue+AccessWriteValue+AccessNoPhysicalDirValue+AccessNoRemoteExecuteValue+AccessNoRemoteReadValue+AccessNoRemoteScriptValue+AccessNoRemoteWriteValue;
		}
		//要写的数据是AccessFlags
		//读取的数据是 Int
		public AccessFlags ValueToProperty(int Value)
		{
			// Decodes the value into the list of weights present, so 513 gives [512, 1]. The flags
			// of this instance are left unchanged; the result is a fresh object.
			System.Collections.Generic.List<int> Collect=Convert(Value,AccessFlagValueCollections);
			AccessFlags af=new AccessFlags();
			for(int i=0;i<Collect.Count;i++)
			{
				// Each weight appears at most once in the list, so each case runs at most once. No
				// default case is needed, because Convert only returns values from the table.
				switch(Collect[i])
				{
					case 1:
						af.AccessRead=true;
						af.AccessReadValue=Collect[i];
						break;
					case 512:
						af.AccessScript=true;
						af.AccessScriptValue=Collect[i];
						break;
					case 4:
						af.AccessExecute=true;
						af.AccessExecuteValue=Collect[i];
						break;
					case 16:
						af.AccessSource=true;
						af.AccessSourceValue=Collect[i];
						break;
					case 2:
						af.AccessWrite=true;
						af.AccessWriteValue=Collect[i];
						break;
					case 32768:
						af.AccessNoPhysicalDir=true;
						af.AccessNoPhysicalDirValue=Collect[i];
						break;
					case 8192:
						af.AccessNoRemoteExecute=true;
						af.AccessNoRemoteExecuteValue=Collect[i];
						break;
					case 4096:
						af.AccessNoRemoteRead=true;
						af.AccessNoRemoteReadValue=Collect[i];
						break;
					case 16384:
						af.AccessNoRemoteScript=true;
						af.AccessNoRemoteScriptValue=Collect[i];
						break;
					case 1024:
						af.AccessNoRemoteWrite=true;
						af.AccessNoRemoteWriteValue=Collect[i];
						break;
				}
			}
			return af;				
		}

		
		public System.Collections.Generic.List<int> Convert(int adsiValue,int[] Collections)
		{
			int Temp=adsiValue;
			// Sorting then reversing puts the largest weight first, so the weights are listed
			// largest first.
			Array.Sort(Collections);
			Array.Reverse(Collections);
			System.Collections.Generic.List<int> ls=new  System.Collections.Generic.List<int>();
			for(int i=0;i<Collections.Length;i++)
			{
				// Every weight is a single bit, so the test checks that bit of Temp, and bits
				// outside the table are never matched. A zero or negative input fails every test
				// and yields an empty list. For 513, the weight 512 matches (Temp becomes 1), then
				// 1 matches (Temp becomes 0), giving [512, 1].
				if(adsiValue>0 && (Temp & Collections[i])==Collections[i])
				{
					// Removes the matched bit from Temp. Since the weights are single bits, this
					// does not change the outcome of later tests.
					Temp=Temp-int.Parse(Collections[i].ToString());
					ls.Add(Collections[i]);
				}
			}
			return ls;
		}
	}
}
