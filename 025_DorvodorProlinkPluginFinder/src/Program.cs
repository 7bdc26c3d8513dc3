/*
 * Looks through a directory for assemblies matching a name filter and finds the first one whose
 * assembly-level GuiExtensionPlugin attributes include the requested module id. From that assembly
 * it takes the first type that implements IGuiExtension. Main parses the three arguments, runs the
 * search, writes the type's assembly-qualified name into a one-element XML file, and returns 0
 * only when a type was found.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;
using Dorvodor.IQ.PluginSupport;

namespace Dorvodor.Prolink.PluginFinder
{
  class Program
  {
    private const int Success = 0;
    private const int Error = 1;
    private const string PluginSearchFilter = "Dorvodor*.dll";

    static int Main(string[] args)
    {
      if (args.Length != 3)
      {
        Console.WriteLine("Usage:");
        Console.WriteLine("PluginFinder.exe searchPath moduleId outputFile");
        return Error;
      }

      string searchPath = args[0];
      string sModuleId = args[1];
      string outputFile = args[2];

      int moduleId;

      try
      {
        // Input such as "abc" or "99999999999" throws here, and the program exits with Error
        // before any output file is written.
        moduleId = Convert.ToInt32(sModuleId);
      }
      catch (Exception)
      {
        return Error;
      }

      Type type = FindPlugin(searchPath, moduleId);
      // The output file is written even when no type matched, so a caller sees a file in both
      // cases.
      WriteTypeInformation(outputFile, type);

      return (type == null) ? Error : Success;
    }

    private static Type FindPlugin(string path, int moduleId)
    {
      string[] files = null;

      // Find the plugin files
      try
      {
        // A missing directory throws DirectoryNotFoundException, which is an IOException, so the
        // search returns null.
        files = Directory.GetFiles(path, PluginSearchFilter);
      }
      catch (IOException)
      {
        return null;
      }

      // See if any of the types in the assembly support the specified moduleId
      foreach (string file in files)
      {
        Assembly asm = null;

        try
        {
          asm = Assembly.LoadFrom(file);
        }
        catch (Exception)
        {
          continue;
        }

        // See if the assembly contains the GuiExtensionPlugin attribute
        if (asm != null)
        {
          Attribute[] attributes = Attribute.GetCustomAttributes(asm, typeof(GuiExtensionPluginAttribute));

          if ((attributes != null) && (attributes.Length != 0))
          {
            bool matched = false;
            // This cast holds because GetCustomAttributes with an attribute type returns an array
            // of that type.
            GuiExtensionPluginAttribute[] aModuleIds = (GuiExtensionPluginAttribute[])attributes;

            foreach (GuiExtensionPluginAttribute mid in aModuleIds)
            {
              if (mid.ModuleId == moduleId)
              {
                matched = true;
                break;
              }
            }

            if (matched)
            {
              // See if the types in the assembly implement IGuiExtension
              Type[] types;

              try
              {
                types = asm.GetTypes();
              }
              catch (ReflectionTypeLoadException)
              {
                // If any type in the assembly fails to load, the whole assembly is skipped and the
                // search moves on to the next file.
                continue;
              }

              foreach (Type type in types)
              {
                Type[] interfaces = type.GetInterfaces();
                List<Type> typeList = new List<Type>(interfaces);

                if (typeList.Contains(typeof(IGuiExtension)))
                {
                  // The first matching type in GetTypes order is returned, and any later matches
                  // are ignored.
                  return type;
                }
              }
            }
          }
        }
      }

      return null;
    }

    private static void WriteTypeInformation(string path, Type type)
    {
      string name = (type != null) ? type.AssemblyQualifiedName : null;

      using (XmlWriter writer = XmlWriter.Create(path))
      {
        writer.WriteStartDocument();
        writer.WriteStartElement("Type");
        writer.WriteString(name);
        writer.WriteEndElement();
        writer.WriteEndDocument();
      }
    }
  }
}
