import os
import unittest
from harness import Browser, SITE, db


class EditTest(unittest.TestCase):
    @classmethod
    def setUpClass(cls):
        cls.b = Browser()
        cls.b.sign_in()
        cls.first, cls.plan, cls.third = [cls.b.new_plan(t, '2023-03-05', '2023-03-11', '1') for t in '一二三']

    def open(self, plan=None):
        return self.b.open('AddPlanInfo.aspx?ID=%d' % (plan or self.plan))

    def published(self):
        return db('SELECT Status FROM MisPlan WHERE ID=?', self.plan) == [(1,)]

    def publish(self):
        self.open()
        self.b.postback(self.b.link('发布'))
        self.assertEqual('发布成功！！！', self.b.alert())

    def add_entry(self, title, plan=None):
        self.open(plan)
        self.b.postback(txtTitle=title, log_1=title + '内容', Button1='添加日计划')
        self.assertEqual('添加成功！', self.b.alert())

    def test_entry_added_switched_and_deleted(self):
        self.publish()
        self.add_entry('早会')
        self.assertFalse(self.published())
        self.assertIn('早会: 早会内容', self.b.page.text)
        for link, status in (('启用', 1), ('停用', 0)):
            self.b.postback(self.b.link(link))
            self.assertEqual('设置成功！！！', self.b.alert())
            self.assertEqual([(status,)], db("SELECT Status FROM MisInfo WHERE Title='早会'"))
        self.b.postback(self.b.link('删除'))
        self.assertIn("alert('删除成功！！！')", self.b.page.text)
        self.assertNotIn('早会', self.open())

    def test_entries_belong_to_one_plan_and_user(self):
        self.add_entry('别的计划', self.first)
        self.add_entry('别人的')
        db("UPDATE MisInfo SET Inputer='other' WHERE Title='别人的'")
        self.assertNotRegex(self.open(), '别的计划|别人的')

    def test_summary_with_date(self):
        self.publish()
        self.open()
        self.b.postback(jie_1='本周小结', Date='2023-03-10', Button2='添加小结')
        self.assertEqual('添加成功！', self.b.alert())
        self.assertIn('03/10/2023 00:00:00: 本周小结', self.b.page.text)
        self.assertFalse(self.published())

    def test_upload_leaves_plan_published(self):
        self.publish()
        self.open()
        self.b.postback(files={'file1': ('a.txt', b'one'), 'file2': ('b.txt', b'two')}, Button3='上传')
        self.assertEqual('添加成功！', self.b.alert())
        with open(os.path.join(SITE, 'UploadFiles', 'admin', '我的文档', 'b.txt'), 'rb') as saved:
            self.assertEqual(b'two', saved.read())
        self.assertIn('admin\\我的文档\\a.txt|admin\\我的文档\\b.txt', self.open())
        self.assertTrue(self.published())

    def test_upload_takes_documents_only(self):
        self.open()
        self.b.postback(files={'file1': ('x.aspx', b'<%= 1 %>')}, Button3='上传')
        self.assertIn("alert('此类文件不能上传！')", self.b.page.text)
        self.assertFalse(os.path.exists(os.path.join(SITE, 'UploadFiles', 'admin', '我的文档', 'x.aspx')))

    def test_only_the_owner_edits(self):
        plan = self.b.new_plan('别人的', '2021-06-01', '2021-06-30', '2')
        db("UPDATE MisPlan SET Inputer='other' WHERE ID=?", plan)
        self.b.postback(self.b.link('发布'))
        self.assertIn("alert('无权编辑此计划！')", self.b.page.text)
        self.assertEqual([(0,)], db('SELECT Status FROM MisPlan WHERE ID=?', plan))

    def test_names_shown_as_typed(self):
        plan = self.b.new_plan('R&amp;D<一>', '2021-07-01', '2021-07-31', '2')
        self.assertIn('lblTitle">R&amp;amp;D&lt;一&gt;<', self.b.page.text)
        self.assertIn('>R&amp;amp;D&lt;一&gt;</a>', self.b.open('Selplan.aspx?type=2&year=2021&month=7'))
        self.add_entry('<一>', plan)
        self.assertIn('&lt;一&gt;: &lt;一&gt;内容', self.b.page.text)

    def test_rename(self):
        self.publish()
        self.open()
        self.b.postback(self.b.link('修改标题'))
        self.b.postback(self.b.link('保存'), txtTile='改名')
        self.assertEqual('编辑成功！！！', self.b.alert())
        self.assertIn('lblTitle">改名', self.b.page.text)
        self.assertFalse(self.published())

    def test_publish_adds_a_version(self):
        version = db('SELECT Version FROM MisPlan WHERE ID=?', self.plan)[0][0]
        self.publish()
        self.assertIn('lblVersion">%d' % (version + 1), self.b.page.text)
        self.assertIn("href='PlanInfoView.aspx?ID=%d'" % self.plan, self.b.open('Selplan.aspx?type=1&year=2023&month=3&week=2'))

    def test_previous_and_next_on_both_pages(self):
        for page in ('AddPlanInfo', 'PlanInfoView'):
            text = self.b.open('%s.aspx?ID=%d' % (page, self.plan))
            self.assertIn("<a href='%s.aspx?ID=%d'>上一个</a>" % (page, self.first), text)
            self.assertIn("<a href='%s.aspx?ID=%d'>下一个</a>" % (page, self.third), text)
        self.b.postback(self.b.link('编辑'))
        self.assertTrue(self.b.page.url.endswith('/AddPlanInfo.aspx?ID=%d' % self.plan))


if __name__ == '__main__':
    unittest.main()
