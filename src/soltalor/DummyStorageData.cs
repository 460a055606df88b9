/*
 * Plain key and value pair used as test storage data; ToString prints both fields, with a null
 * field printing as empty.
 */
using UnityEngine;
using JsonFx.Json;

namespace soltalor
{
	public class DummyStorageData 
	{
		/* 
		 * storage data model for test framework
		 */
		
		public string dataKey;
		public string dataValue;
		
		
		public DummyStorageData()
		{
			
		}
		
		public override string ToString()
		{
			return "dataKey: " + dataKey + ", dataValue: " + dataValue;
		}
	}
}
