// The example start: it plays the Unity engine's part for the scripts in src/. It builds scene 0 (the
// saved maps list) and scene 1 (the map editor) in code, wired as their scenes would wire the scripts,
// reads one user action a line, delivers it as the engine would, runs one frame and prints what the
// screen shows. Maps are saved in the current folder, or in the folder that MAP_EDITOR_DATA names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Stands in for the engine: it keeps the loaded scene's main scripts in static fields, turns each
/// typed action into a click, dropdown choice, cursor move or button press, and renders the maps
/// list or the editor map as text.
/// </summary>
public static class Player
{
    /// <summary>The map's cells: x from -10 to 9, y from -5 to 4.</summary>
    public const int Width = 20, Height = 10;

    // Named blank tiles (no art), loaded once; a tile is shown on the map by its symbol.
    static readonly string[] TileNames = new[] { "Ground", "Grass", "Sand", "Water", "Tree", "Bush", "House", "Wall", "Rock", "Flower" }
        .Concat(Enumerable.Range(0, 12).Select(i => "Shore" + i)).Concat(Enumerable.Range(0, 4).Select(i => "Town" + i)).ToArray();
    /// <summary>
    /// One symbol per entry of TileNames, at the same index: ten named tiles, then Shore0 to
    /// Shore11 as 0 to B, then the four town tiles all as H; Cell looks a tile's symbol up by the
    /// index of its name.
    /// </summary>
    const string Symbols = ".,:~Tbh#o*0123456789ABHHHH";
    /// <summary>
    /// Each tile object is made once, so every layer, palette button and brush array shares the
    /// same instance for a given name.
    /// </summary>
    static readonly Dictionary<string, Tile> Tiles = TileNames.ToDictionary(name => name, name => new Tile { name = name });
    /// <summary>
    /// The order is the dropdown index: Choose stores an option's position as the dropdown value,
    /// and Screen maps the value back through the same array.
    /// </summary>
    static readonly string[] Brushes = { "dot", "line", "circle", "rectangle", "rhomb", "town" };
    static readonly string[] Modes = { "paint", "clear", "water border", "town" };

    /// <summary>
    /// Putting the tiles in Resources.assets lets the scripts find them through Resources.LoadAll,
    /// which here filters by type only.
    /// </summary>
    static Player() => Resources.assets.AddRange(Tiles.Values);

    /// <summary>
    /// 0 is the maps list and 1 the editor; it picks the action table and the screen layout, and
    /// the static fields below are rebound on every Load.
    /// </summary>
    public static int Scene;
    public static ClassWorkDataSQL Data;
    /// <summary>The row template: its ClassButton is what the menus, Save and Close call.</summary>
    public static ClassButton Menu;
    public static ClassNewRecord NewRecord;
    public static AddTile Map;
    public static Panel Panel;
    public static SapTile Palette;

    public static void Main()
    {
        // Where the maps are saved and read; without MAP_EDITOR_DATA the current folder is used.
        Application.persistentDataPath = Environment.GetEnvironmentVariable("MAP_EDITOR_DATA") ?? ".";
        Load(0);
        Console.WriteLine(Screen());
        string line;
        // The run ends when a script asks to quit or when input ends; the screen is printed after
        // every action except the one that quits.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Act(line);
            if (!Application.isQuitting) Console.WriteLine(Screen());
        }
        // At end of input nothing has unloaded the scene yet, so the scripts' OnDestroy still runs
        // here; after a quit, Frame has already done it.
        if (!Application.isQuitting) Unload();
    }

    public static void Load(int scene)
    {
        // Destroying the old scene first lets its scripts' OnDestroy run before the new scene's
        // Start.
        Unload();
        Scene = scene;
        if (scene == 0) BuildMapsList();
        else BuildEditor();
        // The snapshot keeps objects that Start itself creates from being visited; inactive
        // objects are not sent Start here.
        foreach (GameObject o in GameObject.live.ToArray())
            if (o.activeInHierarchy) o.SendMessage("Start");
    }

    static void Unload()
    {
        // Only root objects are destroyed, since Destroy unloads each child with its parent; the
        // snapshot is needed because unloading removes objects from GameObject.live.
        foreach (GameObject o in GameObject.live.Where(o => o.transform.parent == null).ToArray())
            UnityEngine.Object.Destroy(o);
    }

    static void Frame()
    {
        // Update reaches only active objects, iterated over a snapshot so that objects created or
        // destroyed during Update do not disturb the loop.
        foreach (GameObject o in GameObject.live.ToArray())
            if (o.activeInHierarchy) o.SendMessage("Update");
        // A press lasts one frame: buttons set by "press" or "rpress" are read by this frame's
        // Update, then released.
        Array.Clear(Input.buttonsDown);
        // Quit and scene changes take effect only after every Update of the frame has run.
        if (Application.isQuitting) Unload();
        else if (SceneManager.sceneToLoad is int scene)
        {
            // The request is cleared before loading, so a LoadScene made during the new scene's
            // Start is kept for the next frame.
            SceneManager.sceneToLoad = null;
            Load(scene);
        }
    }

    /// <summary>Delivers one user action, then runs one frame.</summary>
    public static void Act(string line)
    {
        // The first word is the command and the rest its argument; for example, "create Isle |
        // small" gives command "create" and rest "Isle | small".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            // A failing action, such as an unknown tile or a control that is hidden, is logged
            // rather than ending the run, and the frame still runs.
            if (!(Scene == 0 ? ActOnMapsList(words[0], rest) : ActOnEditor(words[0], rest)))
                Console.WriteLine("no such action here: " + line);
        }
        catch (Exception e) { Debug.LogException(e); }
        Frame();
    }

    static bool ActOnMapsList(string command, string rest)
    {
        // The appended bar ensures there are at least two parts: "Isle |" gives name "Isle" and an
        // empty description, and "Isle" alone also gives an empty description.
        string[] typed = (rest + "|").Split('|');
        string name = typed[0].Trim(), description = typed[1].Trim();
        switch (command)
        {
            case "new": Click(null, () => NewRecord.SetAciveMenu(true)); break;
            case "cancel": Click(NewRecord.MenuNewRecord, () => NewRecord.SetAciveMenu(false)); break;
            case "create":
                Click(NewRecord.MenuNewRecord, () =>
                {
                    NewRecord.textName.text = name;
                    NewRecord.textDescription.text = description;
                    NewRecord.CreateStringAndOpenScene();
                });
                break;
            case "click": Point(rest, 1, PointerEventData.InputButton.Left); break;
            case "double": Point(rest, 2, PointerEventData.InputButton.Left); break;
            case "right": Point(rest, 1, PointerEventData.InputButton.Right); break;
            // The favourite star is the row's Text1 object, which is passed to the data script.
            case "star": Click(null, () => Data.SwitchFavourites(Row(rest).transform.Find("Text1").gameObject)); break;
            // Edit and delete work only while the context menu that a right click opens is
            // showing.
            case "edit": Click(Menu.ContextMenu, Menu.EditRecord); break;
            case "delete":
                Click(Menu.ContextMenu, () =>
                {
                    Menu.DeleteRecord();
                    Data.UpdateSlider();
                });
                break;
            case "save":
                Click(Menu.ButtonSave, () =>
                {
                    Menu.NameInputField.GetComponent<InputField>().text = name;
                    Menu.DescriptionInputField.GetComponent<InputField>().text = description;
                    Menu.SaveRecord();
                    Data.UpdateSlider();
                });
                break;
            case "close": Click(null, Menu.Close); break;
            default: return false;
        }
        return true;
    }

    static bool ActOnEditor(string command, string rest)
    {
        switch (command)
        {
            case "ground": Click(null, Panel.EnabledGroundContainer); break;
            case "nature": Click(null, Panel.EnabledNatureContainer); break;
            case "town": Click(null, Panel.EnabledTownContainer); break;
            case "misc": Click(null, Panel.EnabledMiscellaneousContainer); break;
            case "tile":
                // Picks the first palette button whose tile has that name; a name with no button
                // throws, and Act logs it.
                SetSelectedTiles button = UnityEngine.Object.FindObjectsOfType(typeof(SetSelectedTiles)).Cast<SetSelectedTiles>().First(b => b.tile.name == rest);
                Click(button.gameObject, button.SetTiles);
                break;
            case "arrow": Click(null, Palette.SetActive); break;
            case "brush": Click(null, () => Choose(Panel.dropdownBrush, Brushes, rest, Panel.DropDownControllerBrush)); break;
            case "mode": Click(null, () => Choose(Panel.dropdownSetTile, Modes, rest, Panel.DropDownControllerSetTile)); break;
            case "radius":
                Click(null, () =>
                {
                    Panel.sliderRadius.value = int.Parse(rest);
                    Panel.SetRadius();
                });
                break;
            case "move":
                string[] cell = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // With no renderer, the screen point is the world point, so "move 5 0" puts the
                // cursor at world (5, 0).
                Input.mousePosition = new Vector3(int.Parse(cell[0]), int.Parse(cell[1]), 0);
                // Entering is sent only once per stay on the map; moving again while on it only
                // changes the cursor position.
                if (!Map.enter) Map.gameObject.SendMessage("OnMouseEnter");
                break;
            case "leave": LeaveMap(); break;
            // Index 0 is the left button and index 1 the right, held only for the next frame.
            case "press": Input.buttonsDown[0] = true; break;
            case "rpress": Input.buttonsDown[1] = true; break;
            case "clear": Click(null, Panel.CleatAll); break;
            case "back": Click(null, Panel.Back); break;
            case "close": Click(null, Panel.Close); break;
            default: return false;
        }
        return true;
    }

    /// <summary>A control answers only while it is on the screen; clicking it takes the cursor off the map.</summary>
    static void Click(GameObject control, Action handler)
    {
        // A null control stands for one that is always on the screen.
        if (control != null && !control.activeInHierarchy)
            throw new InvalidOperationException(control.name + " is not on the screen");
        // Leaving first makes the map see OnMouseExit before the handler changes any settings.
        LeaveMap();
        handler();
    }

    static void LeaveMap()
    {
        // The scene check keeps the maps list from touching Map, which belongs only to the editor.
        if (Scene == 1 && Map.enter) Map.gameObject.SendMessage("OnMouseExit");
    }

    static void Choose(Dropdown dropdown, string[] options, string option, Action handler)
    {
        if (!options.Contains(option))
            throw new ArgumentException("choose one of: " + string.Join(", ", options));
        // The dropdown holds the index; for example, "brush circle" stores 2.
        dropdown.value = Array.IndexOf(options, option);
        handler();
    }

    /// <summary>
    /// Rows are numbered from 1 in their order under the container, as Screen numbers them; a
    /// number out of range throws.
    /// </summary>
    static ClassButton Row(string number) => Data.Container.transform.Cast<Transform>().ElementAt(int.Parse(number) - 1).GetComponent<ClassButton>();

    static void Point(string row, int clickCount, PointerEventData.InputButton button)
    {
        ClassButton target = Row(row);
        Click(target.gameObject, () => target.OnPointerClick(new PointerEventData { clickCount = clickCount, button = button }));
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        // With no parent, the object becomes a root of the scene.
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    static void BuildMapsList()
    {
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        // The row template: its three Text children are the same ones that Screen reads from each
        // listed row.
        Menu = Add<ClassButton>("NullGameObject");
        foreach (string text in new[] { "Text1", "Text2", "Text3" })
            Add<Text>(text, Menu.gameObject);
        Menu.NameText = Add<Text>("NameText").gameObject;
        Menu.DescriptionText = Add<Text>("DescriptionText").gameObject;
        // The edit fields, save button and context menu start hidden and appear only when the
        // scripts show them.
        Menu.NameInputField = Add<InputField>("NameInputField", active: false).gameObject;
        Menu.DescriptionInputField = Add<InputField>("DescriptionInputField", active: false).gameObject;
        Menu.ButtonSave = Make("ButtonSave", active: false);
        Menu.ContextMenu = Make("ContextMenu", active: false);
        Data = Add<ClassWorkDataSQL>("WorkDataSQL");
        Data.Container = Make("Container");
        Data.NullGameObject = Menu.gameObject;
        NewRecord = Add<ClassNewRecord>("NewRecord");
        NewRecord.MenuNewRecord = Make("MenuNewRecord", active: false);
        NewRecord.textName = Add<TextMeshProUGUI>("Name", NewRecord.MenuNewRecord);
        NewRecord.textDescription = Add<TextMeshProUGUI>("Description", NewRecord.MenuNewRecord);
    }

    static void BuildEditor()
    {
        Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
        GameObject map = Make("Map");
        // Cells of 0.16 at scale 1: 20×10 cells.
        map.AddComponent<RectTransform>().sizeDelta = new Vector2(3.2f, 1.6f);
        Map = map.AddComponent<AddTile>();
        // The layer order is fixed: 0 ground, 1 nature, 2 preview, the same indexes that Cell and
        // the tests use.
        Map.tilemapLayer = new[] { "Ground", "Nature", "Preview" }.Select(layer => Add<Tilemap>(layer, map)).ToArray();
        Map.firstTile = Tiles["Ground"];
        Map.WaterTile = new[] { Tiles["Water"] };
        // The shore tiles keep their name order, Shore0 to Shore11, and the town tiles Town0 to
        // Town3.
        Map.GlifTile = TileNames.Where(name => name.StartsWith("Shore")).Select(name => Tiles[name]).ToArray();
        Map.TownTile = TileNames.Where(name => name.StartsWith("Town")).Select(name => Tiles[name]).ToArray();
        Panel = Add<Panel>("Panel");
        Panel.sliderRadius = Add<Slider>("Radius", Panel.gameObject);
        // The slider starts from the shared radius, so the screen and GlobalSettings agree before
        // any "radius" action.
        Panel.sliderRadius.value = GlobalSettings.r;
        Panel.dropdownBrush = Add<Dropdown>("Brush", Panel.gameObject);
        Panel.dropdownSetTile = Add<Dropdown>("SetTile", Panel.gameObject);
        List<GameObject> items = new List<GameObject>();
        // Builds one palette group of tile buttons under the panel and records each button for the
        // arrow to show or hide.
        GameObject Container(string name, bool active, params string[] tiles)
        {
            GameObject container = Make(name, Panel.gameObject, active);
            foreach (string tile in tiles)
            {
                SetSelectedTiles button = Add<SetSelectedTiles>(tile, container);
                button.tile = Tiles[tile];
                button.image = button.gameObject.AddComponent<Image>();
                // A button's image is disabled until its tile is selected; Screen marks enabled
                // ones with a star.
                button.image.enabled = false;
                items.Add(button.gameObject);
            }
            return container;
        }
        Panel.ContainerGround = Container("Ground", true, "Ground", "Grass", "Sand", "Water");
        Panel.ContainerNature = Container("Nature", false, "Tree", "Bush");
        Panel.ContainerTown = Container("Town", false, "House", "Wall");
        Panel.ContainerMiscellaneous = Container("Miscellaneous", false, "Rock", "Flower");
        Palette = Add<SapTile>("SapTile", Panel.gameObject);
        // The arrow toggles every palette button of every group, not just those of the visible
        // group.
        Palette.gameObjects = items.ToArray();
        Palette.text = Add<Text>("Arrow", Palette.gameObject);
        Palette.text.text = "←";
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        if (Scene == 0)
        {
            int number = 0;
            // The number printed with each row is the number that the click, double, right and
            // star actions take.
            foreach (Transform row in Data.Container.transform)
                screen.AppendLine($"{++number}. {Shown(row, "Text1")} {Shown(row, "Text2")}  {Shown(row, "Text3")}");
            if (Menu.NameText.activeSelf)
                screen.AppendLine($"name: {Menu.NameText.GetComponent<Text>().text} | description: {Menu.DescriptionText.GetComponent<Text>().text}");
            if (Menu.NameInputField.activeSelf)
                screen.AppendLine($"editing: {Menu.NameInputField.GetComponent<InputField>().text} | {Menu.DescriptionInputField.GetComponent<InputField>().text} (save)");
            if (Menu.ContextMenu.activeSelf) screen.AppendLine("context menu: edit, delete");
            if (NewRecord.MenuNewRecord.activeSelf) screen.AppendLine("new map: create NAME | DESCRIPTION, or cancel");
            return screen.ToString();
        }
        // The first line shows brush, mode and radius; after it comes one line for each visible
        // palette group, then the map.
        screen.AppendLine($"brush: {Brushes[Panel.dropdownBrush.value]}  mode: {Modes[Panel.dropdownSetTile.value]}  radius: {Panel.sliderRadius.value}");
        foreach (GameObject container in new[] { Panel.ContainerGround, Panel.ContainerNature, Panel.ContainerTown, Panel.ContainerMiscellaneous })
            if (container.activeSelf)
                screen.AppendLine($"{container.name} {Palette.text.text} " + string.Join(" ", container.transform.Cast<Transform>()
                    .Where(item => item.gameObject.activeSelf).Select(item => item.name + (item.GetComponent<Image>().enabled ? "*" : ""))));
        // Rows run from y 4 at the top down to y -5, and columns from x -10 to 9, which covers the
        // 20 by 10 cells.
        for (int y = Height / 2 - 1; y >= -Height / 2; y--)
        {
            // Each row starts with its y right-aligned in three characters and a space; the map
            // itself begins at the fifth character.
            screen.Append($"{y,3} ");
            for (int x = -Width / 2; x < Width / 2; x++)
                screen.Append(Cell(x, y));
            screen.AppendLine();
        }
        // Only the first ten tiles are listed by name; shore and town tiles are summed up by their
        // symbol ranges.
        screen.AppendLine("    x from -10 to 9; " + string.Join(" ", TileNames.Take(10).Select((name, i) => $"{Symbols[i]} {name}")) + " 0-B Shore H Town");
        return screen.ToString();
    }

    static string Shown(Transform row, string text) => row.Find(text).GetComponent<Text>().text;

    /// <summary>The topmost tile of the cell: preview, nature, then ground, where a painted tile (z 0) covers the fill (z -1).</summary>
    static char Cell(int x, int y)
    {
        // Searches from the top layer down and, within a layer, z 0 before -1; for example, Grass
        // painted over the Ground fill shows ",", and a Tree on layer 1 above it shows "T".
        for (int layer = 2; layer >= 0; layer--)
            foreach (int z in new[] { 0, -1 })
                if (Map.tilemapLayer[layer].GetTile(new Vector3Int(x, y, z)) is TileBase tile)
                    return Symbols[Array.IndexOf(TileNames, tile.name)];
        // A blank means no layer has a tile at either z.
        return ' ';
    }
}
