LogFilePath={{ model.LogFilePath }}
DatabasePath={{ model.DatabasePath }}
ComputeParaFolderPath={{ model.ComputeParaFolderPath }}
{{~ for name in model.ComputeParaFileNames ~}}
ComputeParaFileName={{ name }}
{{~ end ~}}
