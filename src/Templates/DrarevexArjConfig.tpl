LogFilePath={{ model.LogFilePath }}
DatabasePath={{ model.DatabasePath }}
ComputeParaFolderPath={{ model.ComputeParaFolderPath }}
ComputeParaFileCount={{ array.size model.ComputeParaFileNames }}
{{~ for name in model.ComputeParaFileNames ~}}
ComputeParaFileName={{ name }}
{{~ end ~}}
