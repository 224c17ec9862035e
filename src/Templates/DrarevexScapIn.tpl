{{~ for array in model.ArrayMap ~}}
&{{ array.Value.Name }}
{{~ for item in array.Value.ItemMap ~}}
{{ array.Value.Name }}({{ item.Value.Position }})={{ item.Value.Value }}
{{~ end ~}}
/
{{~ end ~}}
{{~ for element in model.ElementMap ~}}
{{ element.Value.Name }}={{ element.Value.Value }}
{{~ end ~}}
