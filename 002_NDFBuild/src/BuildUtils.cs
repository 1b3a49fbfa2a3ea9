/*
 * Pulls NDF metadata out of an MSBuild project file by matching the raw text between the
 * NDFProject, NDFProjectType and NDFEntityAssemblies tags, without parsing the XML.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace NDF.Build
{
    public static class BuildUtils
    {
        const string NDF_GUID = @"(?<=<NDFProject>)[\s]*[A-Fa-f0-9\-]+[\s]*(?=</NDFProject>)";
        const string NDF_PROJECT_TYPE = @"(?<=<NDFProjectType>)[\s]*[A-Za-z0-9\-_]+[\s]*(?=</NDFProjectType>)";
        const string NDF_ENTITY_PROJECTS = @"(?<=<NDFEntityAssemblies>)[\s]*[A-Za-z0-9\-_\.;]+[\s]*(?=</NDFEntityAssemblies>)";
        
        public static void GetNDFProjectInfo(string projectPath, out string projectGuid, out NDFProjectType projectType, out string assemblies)
        {
            projectGuid = null;
            projectType = NDFProjectType.None;
            assemblies = null;

            string projectContent = File.ReadAllText(projectPath);
            MatchCollection cols = Regex.Matches(projectContent, NDF_GUID);
            // The GUID is kept only when exactly one NDFProject element matches and its trimmed
            // text parses as a Guid; otherwise it stays null.
            if (cols.Count == 1)
            {
                string guid = cols[0].Value.Trim();
                Guid g = Guid.Empty;
                if (Guid.TryParse(guid, out g))
                {
                    projectGuid = guid;
                }
            }

            Match match1 = Regex.Match(projectContent, NDF_PROJECT_TYPE);
            if (match1.Success)
            {
                // The first match is parsed as an NDFProjectType name, and an unknown name makes
                // Enum.Parse throw.
                projectType = (NDFProjectType)Enum.Parse(typeof(NDFProjectType), match1.Value);
            }

            Match match2 = Regex.Match(projectContent, NDF_ENTITY_PROJECTS);
            if (match2.Success)
            {
                // The raw semicolon-separated list is returned untrimmed, for example
                // "A.Entities;B.Entities".
                assemblies = match2.Value;
            }
        }
    }
}
