/*
 * Saves and loads any serializable object as a binary file with BinaryFormatter. Both directions
 * set the same environment variable and install VersionDeserializationBinder, so on loading,
 * stored type names resolve against the running assembly.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class EasySerializer
{

	public static void SerializeObjectToFile(object serializableObject, string filePath)
	{
	    SetEnvironmentVariables();

	    // FileMode.Create replaces any existing file at the path.
	    Stream stream = File.Open(filePath, FileMode.Create);
	    BinaryFormatter bFormatter = new BinaryFormatter();

	    bFormatter.Binder = new VersionDeserializationBinder();
	    bFormatter.Serialize(stream, serializableObject);
	    stream.Close();       
	}

	public static object DeserializeObjectFromFile(string filePath)
	{   
	    
	    // A missing file gives null, not an exception, so callers must check for null.
	    if(!File.Exists(filePath))
	    {
	        return null;
	    }
	    
	    SetEnvironmentVariables();
	    Stream stream = null;
	    
		
	    // The file can still vanish between the check and the open; only that case becomes null,
	    // and other IO errors propagate.
	    try
	    {
	        stream = File.Open(filePath, FileMode.Open);
	    }
	    catch (FileNotFoundException)
	    {
	        return null;
	    }
	    
	    BinaryFormatter bFormatter = new BinaryFormatter();
	    bFormatter.Binder = new VersionDeserializationBinder();  
	    object objectToSerialize;
	    // The stream is closed even if Deserialize throws, and the exception still reaches the
	    // caller.
	    try
	    {
	        objectToSerialize = bFormatter.Deserialize(stream);
	    }
	    finally
	    {
	        stream.Close();
	    }

	    

	    return objectToSerialize;
	}


	// Needed in order for the serialization to operate successfully in UnityFlash
	private static void SetEnvironmentVariables()
	{
	    Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}

}



/// <summary>
/// Ignores the assembly recorded in the file and looks up the type name in the executing assembly.
/// This lets data saved by another build of the same code load. Empty names, or a type that
/// Type.GetType cannot find, give null.
/// </summary>
public sealed class VersionDeserializationBinder : SerializationBinder 
{
     public override Type BindToType( string assemblyName, string typeName )
     { 
     	if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        { 
            Type typeToDeserialize = null; 

            assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName; 

            // The following line of code returns the type. 
            typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName)); 

            return typeToDeserialize; 
         } 

         return null; 
     }
 }
