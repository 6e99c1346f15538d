using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table read from a CSV text in Resources: the header names the fields of T, one row a line.
/// </summary>
public class PCsv<T> where T : new() {
    public List<T> list = new List<T>();

    public PCsv(string fileName) {
        var asset = Resources.Load(fileName) as TextAsset;
        var lines = asset.text.Replace("\r", "").Split('\n');
        var fields = Array.ConvertAll(lines[0].Split(','), name => typeof(T).GetField(name));

        for (int i = 1; i < lines.Length; i++) {
            if (string.IsNullOrEmpty(lines[i])) {
                continue;
            }

            var cells = lines[i].Split(',');
            var row = new T();
            for (int j = 0; j < fields.Length; j++) {
                var type = fields[j].FieldType;
                fields[j].SetValue(row, type.IsEnum ? Enum.Parse(type, cells[j]) : Convert.ChangeType(cells[j], type));
            }
            list.Add(row);
        }
    }
}
