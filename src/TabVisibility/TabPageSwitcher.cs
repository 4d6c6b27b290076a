/*
 * Lets tab pages be hidden and shown again in their original order by remembering every page of a
 * TabControl at construction. Each SetTabVisible call that changes a state clears the control and
 * re-adds only the visible pages from that snapshot.
 */
using System.Windows.Forms;

namespace BelreNia.TabVisibility
{
    class TabPageSwitcher
    {
        private TabState[] tabStates;
        private TabControl tabControl;
        /// <summary>
        /// The snapshot is fixed here, and page indices passed later refer to positions at this
        /// moment, not to current positions.
        /// </summary>
        public TabPageSwitcher(TabControl tabControl)
        {
            this.tabControl = tabControl;
            tabStates = new TabState[this.tabControl.TabPages.Count];
            for (int i = 0; i < this.tabControl.TabPages.Count; i++)
            {
                tabStates[i] = new TabState(this.tabControl.TabPages[i], true);
            }
        }

        /// <summary>
        /// 指定ページの表示・非表示を切り替える
        /// </summary>
        /// <param name="page">対象ページのインデックス</param>
        /// <param name="isVisible">表示する場合 true、表示しない場合 false</param>
        public void SetTabVisible(int page, bool isVisible)
        {
            // Example: with pages A, B, C, hiding index 1 leaves A, C, and showing index 1 again
            // restores A, B, C. An unchanged state skips the rebuild.
            if (tabStates[page].Visible != isVisible)
            {
                tabStates[page].Visible = isVisible; // 非表示状態を変更する
               
                // 再描画の必要があるので再構築
                this.tabControl.SuspendLayout();  // 再描画させない
                this.tabControl.TabPages.Clear();// 全部削除
                for (int i = 0; i < this.tabStates.Length; i++)
                {
                    if (this.tabStates[i].Visible == true) 
                    {
                        this.tabControl.TabPages.Add(this.tabStates[i].Page); 
                    }
                }
                this.tabControl.ResumeLayout(); // 再描画を再開させる
            }
        }

        private class TabState
        {
            public TabPage Page;
            public bool Visible;

            public TabState(TabPage tabPage, bool isVisible)
            {
                Page = tabPage;
                Visible = isVisible;
            }
        }
    }
}
