/*
 * Registers a builder with Engine for each resource path the game loads. Loading one of those
 * paths then gives an object made in code: machines with reels and buttons, win-line overlays,
 * slot symbols, effects and UI rows. Register must run before any of these paths is loaded, which
 * is why Scenes.Register calls it first. Every builder makes its root with no parent, using
 * Build's helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using static Example.Build;

namespace Example
{
    /// <summary>The prefabs the game loads from Resources or that its scenes hold.</summary>
    public static class Prefabs
    {
        /// <summary>
        /// These paths are public so Scenes can load the same prefabs that Register adds, such as
        /// the big-win coin and the inbox row.
        /// </summary>
        public const string Coin = "Prefabs/Effect/Coin";
        public const string InboxItem = "Prefabs/UI/InboxItem";
        public const string MessageContent = "Prefabs/UI/MessageContent";
        public const string MiniGameLine = "Prefabs/MiniGame/Line";

        public static void Register()
        {
            // Machine1 gets 5 reels, 9 lines and 12 items. Machine100 gets 3 reels, 3 lines and 6
            // items, so Machine returns before making any line buttons.
            Engine.AddPrefab("Prefabs/Machine/Machine1", () => Machine("Machine1", 5, eGameType.NORMAL, 9, 12));
            Engine.AddPrefab("Prefabs/Machine/Machine100", () => Machine("Machine100", 3, eGameType.SPECIAL, 3, 6));
            Engine.AddPrefab("Prefabs/Machine/Lines1", () => Lines("Lines1", 9));
            Engine.AddPrefab("Prefabs/Machine/Lines100", () => Lines("Lines100", 3));
            // Ids run "01" to "12". Ids 1–3 go under the special effect path, and 4–12 are scene 1
            // symbols. Ids 4–6 are also registered for scene 100, so i = 5 registers both
            // "Prefabs/Symbols/Scene1/05" and "Prefabs/Symbols/Scene100/05".
            for (int i = 1; i <= 12; i++)
            {
                // id is declared inside the loop so each lambda captures its own value. Capturing
                // i would give every builder the loop's final value of 13.
                string id = i.ToString("00");
                if (i <= 3) Engine.AddPrefab(SGUtil.DEFAULT_EFFECT_SPECIAL + id, () => SpecialSymbol(id));
                else Engine.AddPrefab("Prefabs/Symbols/Scene1/" + id, () => Symbol(id));
                if (i > 3 && i <= 6) Engine.AddPrefab("Prefabs/Symbols/Scene100/" + id, () => Symbol(id));
            }
            Engine.AddPrefab(SGUtil.DEFAULT_EFFECT_BIGWIN, () => Sprite("BigWinEffect", null, "bigwin_effect").gameObject);
            Engine.AddPrefab(Coin, () =>
            {
                CoinItemHandler coin = Add<CoinItemHandler>("Coin", null);
                // The coin's visible sprite is a child, linked through the handler's coin field.
                coin.coin = Sprite("coin", coin.gameObject, "coin").gameObject;
                return coin.gameObject;
            });
            Engine.AddPrefab(InboxItem, InboxRow);
            Engine.AddPrefab(MessageContent, () =>
            {
                GameObject content = Node("MessageContent", null);
                UIMessageHandler handler = Add<UIMessageHandler>("Text", content);
                // The label sits on the same "Text" object as the handler that writes into it.
                handler.messageLabel = handler.gameObject.AddComponent<UILabel>();
                return content;
            });
            Engine.AddPrefab(MiniGameLine, () =>
            {
                GameObject line = Sprite("RedLine", null, "redline").gameObject;
                line.AddComponent<MiniGameLineHandler>();
                return line;
            });
        }

        /// <summary>A machine: its reels of three slots, the spin and bet buttons and, with 9 lines, the line buttons.</summary>
        static GameObject Machine(string name, int reels, eGameType type, int lines, int items)
        {
            MachineComponent machine = Add<MachineComponent>(name, null);
            GameObject root = machine.gameObject;
            machine.gameType = type;
            machine.numOfLine = lines;
            machine.numOfItem = items;
            machine.spinSound = "Sounds/spin";
            machine.freeSpinSound = "Sounds/freespin";
            // The reel array is sized to reels. Each reel gets three slot sprites, Slot1 to Slot3,
            // all starting on sprite "01".
            machine.allReelsComp = new ReelComponent[reels];
            for (int i = 0; i < reels; i++)
            {
                machine.allReelsComp[i] = Add<ReelComponent>("Reel" + (i + 1), root);
                for (int slot = 1; slot <= 3; slot++) Sprite("Slot" + slot, machine.allReelsComp[i].gameObject, "01");
            }
            GameObject numbers = Node("Numbers", root);
            Node("RightGroup", numbers);
            Node("LeftGroup", numbers);
            Sprite("Background", root, "machine_bg");
            // Spin sends StartSpin to root, the object that carries MachineComponent.
            Button("Spin", root, root, "StartSpin");
            // Machines with fewer than 9 lines have only Spin. With 9 lines they also get BetMax
            // and buttons "1" to "9"; button "4", for example, uses line_btn_04_01 to
            // line_btn_04_03.
            if (lines < 9) return root;
            Button("BetMax", root, root, "OnBetMax");
            for (int i = 1; i <= lines; i++) ImageButton(i.ToString(), root, root, "OnBtnLineClick", "line_btn_" + i.ToString("00"));
            return root;
        }

        static GameObject Lines(string name, int count)
        {
            GameObject root = Node(name, null);
            // Each line gets a node "line01", "line02", ... holding a child named "sprite".
            // Lines100 therefore yields line01 to line03, showing line_01 to line_03.
            for (int i = 1; i <= count; i++) Sprite("sprite", Node("line" + i.ToString("00"), root), "line_" + i.ToString("00"));
            return root;
        }

        /// <summary>A symbol's win animation: frames id_1..id_4 of its atlas.</summary>
        static GameObject Symbol(string id)
        {
            SGObjectElement element = Add<SGObjectElement>("Symbol" + id, null);
            Animated(element, id);
            return element.gameObject;
        }

        /// <summary>A special symbol (bonus, scatter, seven): two icon effects in turn, with a sound.</summary>
        static GameObject SpecialSymbol(string id)
        {
            SGItemSpencial item = Add<SGItemSpencial>("Special" + id, null);
            Animated(item, id);
            // This must come after Animated, which sets audioPath to empty and would otherwise
            // overwrite the sound path.
            item.audioPath = "special" + id;
            item.BGIcon1 = Sprite("BGIcon1", item.gameObject, "effect_icon_01").gameObject;
            item.BGIcon2 = Sprite("BGIcon2", item.gameObject, "effect_icon_02").gameObject;
            // Both tweens scale the item to 1.5 in x and y over 0.5 s. Each names its own
            // completion callback, so the two icon effects can hand over to each other.
            Tween(item.gameObject, "EffectIcon01", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(1.5f, 1.5f, 1), "time", 0.5f, "oncomplete", "OnCompleteEffectIcon01");
            Tween(item.gameObject, "EffectIcon02", iTweenEvent.TweenType.ScaleTo, "scale", new Vector3(1.5f, 1.5f, 1), "time", 0.5f, "oncomplete", "OnCompleteEffectIcon02");
            return item.gameObject;
        }

        static void Animated(SGObjectElement element, string id)
        {
            element.mSpriteAnim = Sprite("anim", element.gameObject, id);
            // The atlas holds four frames named id_1 to id_4, and mPrefix is id_ to match them.
            // For id "07" the frames are "07_1" to "07_4".
            element.mSpriteAnim.atlas = element.gameObject.AddComponent<UIAtlas>();
            for (int frame = 1; frame <= 4; frame++) element.mSpriteAnim.atlas.spriteList.Add(new UIAtlas.Sprite { name = id + "_" + frame });
            element.mPrefix = id + "_";
            element.audioPath = string.Empty;
        }

        static GameObject InboxRow()
        {
            UIInboxItemHanler row = Add<UIInboxItemHanler>("InboxItem", null);
            GameObject root = row.gameObject;
            // Texts start empty for the row's handler to fill.
            row.txtSender = Label("txtSender", root, string.Empty);
            row.imgIconRes = Sprite("imgIconRes", root, "diamond");
            row.txtValue = Label("txtValue", root, string.Empty);
            row.txtDayLeft = Label("txtDayLeft", root, string.Empty);
            // Accept and Next both send their messages to the row root, where UIInboxItemHanler
            // sits.
            row.btnAccept = ImageButton("BtnAccept", root, root, "onClickAccept", "accept");
            Button("BtnNext", root, root, "onNextClick");
            return root;
        }
    }
}
