// SimpleJSON, the JSON library the older game files name (SimpleJSON.JSONNode ...), is the app's CSimpleJSON.
global using SimpleJSON = CSimpleJSON;
